// Stand-in for the curved-world shader asset's controller (VacuumShaders), a part of the renderer:
// it only holds the bend that the asset's shaders would read.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller : MonoBehaviour
    {
        public float _V_CW_Bend_Y;
    }
}
