/// <summary>
/// States of a web settings load: not requested, loading, complete or Error.
/// </summary>
public enum WebSettingLoadState
{
    NotRequest = 0,
    Loading,
    Complete,
    Error,
}
