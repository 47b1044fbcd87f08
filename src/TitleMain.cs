/*
 * Title sub-panel that TitlePanel opens each time it opens.
 */
using UnityEngine;

public class TitleMain : TitleSubPanel
{
}
