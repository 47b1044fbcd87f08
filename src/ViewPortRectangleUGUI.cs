/*
 * Empty component, like its non-UGUI namesake, with nothing of its own.
 */
using UnityEngine;

public class ViewPortRectangleUGUI : MonoBehaviour
{
}
