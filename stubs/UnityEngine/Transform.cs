// Stand-in for the Unity engine (UnityEngine), which does not run here: Transform, with position,
// rotation and scale under a parent as the engine keeps them.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// World position and rotation follow the parent chain as in Unity, but setting parent leaves
    /// localScale as it is, whereas Unity adjusts it so the world scale stays; under a scaled
    /// parent the object's world scale therefore changes.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        // Like the engine's, a new parent keeps the world position and rotation.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var p = position;
                var r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.toWorld(localPosition); }
            set { localPosition = parent == null ? value : parent.toLocal(value); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        Vector3 toWorld(Vector3 p)
        {
            var v = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent == null ? v : parent.toWorld(v);
        }

        Vector3 toLocal(Vector3 world)
        {
            var v = Quaternion.Inverse(localRotation) * ((parent == null ? world : parent.toLocal(world)) - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }
    }
}
