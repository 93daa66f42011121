// Stand-in for the Unity engine's Transform and RectTransform: a hierarchy where the world position is
// the parent's world position plus the local one, and the world rotation adds the parents' rotations.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public void SetParent(Transform value) { SetParent(value, true); }
        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Host.roots.Remove(gameObject);
            parentTransform = value;
            if (value != null) value.children.Add(this);
            else Host.roots.Add(gameObject);
            if (worldPositionStays) position = world;
            Host.Refresh(gameObject);
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : Quaternion.Euler(parentTransform.rotation.euler + localRotation.euler); }
            set { localRotation = parentTransform == null ? value : Quaternion.Euler(value.euler - parentTransform.rotation.euler); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        /// <summary>
        /// Built from the z angle alone; Unity derives right from the full rotation.
        /// </summary>
        public Vector3 right
        {
            get { float a = eulerAngles.z * Mathf.Deg2Rad; return new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0f); }
        }

        /// <summary>
        /// Only direct children are searched, whereas Unity's Transform.Find also follows a path
        /// with slashes.
        /// </summary>
        public Transform Find(string childName)
        {
            foreach (Transform child in children) if (child.gameObject.name == childName) return child;
            return null;
        }

    }

    public class RectTransform : Transform { }
}
