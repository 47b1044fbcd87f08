/*
 * Persists a play counter through a SaveSettingFile created in Awake. CountUpAndSavePlayCount
 * reads the count through LoadPlayCount, which passes 1 as the default, adds one and writes it
 * back.
 */
using UnityEngine;

public class SaveMgr : ManagerBase<SaveMgr>
{
    const string PlayCountKey = "PlayCount";
    const int PlayCountDefaultValue = 1;

    SaveSettingFile settingSave;

    protected override void Awake()
    {
        base.Awake();
        settingSave = new SaveSettingFile("savefile.txt");
    }

    public void ResetSave()
    {
        settingSave.ResetSave();
    }

    public void CountUpAndSavePlayCount()
    {
        SavePlayCount(LoadPlayCount() + 1);
    }

    void SavePlayCount(int num)
    {
        settingSave.Save(PlayCountKey, num);
    }

    public int LoadPlayCount()
    {
        return settingSave.Load(PlayCountKey, PlayCountDefaultValue);
    }
}
