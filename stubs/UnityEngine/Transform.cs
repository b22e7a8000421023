// Stand-in for UnityEngine (the game engine), not the engine itself: Transform and RectTransform (hierarchy and local/world placement).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    /// <summary>Place, turn and size of an object, relative to its parent; world values go through the parents' matrices.</summary>
    public class Transform : Component
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos = new Vector3(0f, 0f, 0f);
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = new Vector3(1f, 1f, 1f);

        internal Transform()
        {
        }

        internal Matrix4x4 LocalToWorld()
        {
            Matrix4x4 local = Matrix4x4.TRS(localPos, localRot, localScl);
            return parentRef == null ? local : parentRef.LocalToWorld() * local;
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        /// <summary>
        /// In this stub the property is read-only. Unity's Transform.localEulerAngles can also be
        /// set, and setting it turns the object.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
        }

        public Vector3 position
        {
            get { return parentRef == null ? localPos : parentRef.LocalToWorld().MultiplyPoint3x4(localPos); }
            set { localPos = parentRef == null ? value : parentRef.LocalToWorld().inverse.MultiplyPoint3x4(value); }
        }

        public Quaternion rotation
        {
            get { return parentRef == null ? localRot : parentRef.rotation * localRot; }
            set { localRot = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
        }

        /// <summary>
        /// In this stub the property is read-only. Unity's Transform.eulerAngles can also be set to
        /// turn the object in world space.
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        /// <summary>The scales multiplied down the hierarchy.</summary>
        public Vector3 lossyScale
        {
            get { return parentRef == null ? localScl : Vector3.Scale(parentRef.lossyScale, localScl); }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0f, 0f, 1f); }
        }

        public Vector3 up
        {
            get { return rotation * new Vector3(0f, 1f, 0f); }
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            return LocalToWorld().MultiplyPoint3x4(position);
        }

        public Vector3 TransformPoint(float x, float y, float z)
        {
            return TransformPoint(new Vector3(x, y, z));
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position = position + (relativeTo == Space.Self ? rotation * translation : translation);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self)
            {
                localRot = Quaternion.Normalize(localRot * turn);
            }
            else
            {
                rotation = Quaternion.Normalize(turn * rotation);
            }
        }

        /// <summary>Turns the forward axis towards worldPosition, keeping up towards the world's up.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(direction, new Vector3(0f, 1f, 0f));
            }
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return parentRef; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// An index outside 0..childCount-1 throws the list's ArgumentOutOfRangeException in this
        /// stub. Unity throws a UnityException ("Transform child out of bounds") instead.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>The child of that name (or path "a/b"), inactive ones included.</summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public int GetSiblingIndex()
        {
            if (parentRef != null)
            {
                return Engine.IndexOfRef(parentRef.children, this);
            }
            int index = 0;
            foreach (GameObject other in Engine.objects)
            {
                if (ReferenceEquals(other, go))
                {
                    return index;
                }
                if (other.sceneData == go.sceneData && other.transformRef.parentRef == null)
                {
                    index++;
                }
            }
            return 0;
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>Moves under parent (null: to the scene's root); worldPositionStays keeps the world placement, else the local values.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == parentRef)
            {
                return;
            }
            for (Transform t = parent; t != null; t = t.parentRef)
            {
                if (t == this)
                {
                    Debug.LogError("Cannot make '" + name + "' a child of its own child.");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (parentRef != null)
            {
                Engine.RemoveRef(parentRef.children, this);
            }
            parentRef = parent;
            if (parent != null)
            {
                parent.children.Add(this);
                if (parent.go.sceneData != go.sceneData)
                {
                    go.MoveToScene(parent.go.sceneData);
                }
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = parent == null ? new Vector3(1f, 1f, 1f) : parent.lossyScale;
                localScl = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            Engine.Refresh(go);
        }

        private static float Divide(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        // Swaps this Transform for a RectTransform in place (AddComponent<RectTransform>() on a plain object).
        internal RectTransform MakeRect()
        {
            if (this is RectTransform existing)
            {
                return existing;
            }
            RectTransform rect = new RectTransform();
            rect.go = go;
            rect.localPos = localPos;
            rect.localRot = localRot;
            rect.localScl = localScl;
            rect.parentRef = parentRef;
            if (parentRef != null)
            {
                parentRef.children[Engine.IndexOfRef(parentRef.children, this)] = rect;
            }
            foreach (Transform child in children)
            {
                child.parentRef = rect;
                rect.children.Add(child);
            }
            children.Clear();
            go.components[0] = rect;
            go.transformRef = rect;
            destroyed = true;
            return rect;
        }
    }

    /// <summary>The Transform of a UI object. Anchors are not modelled: anchoredPosition is the local x and y.</summary>
    public sealed class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPos.x, localPos.y); }
            set { localPos = new Vector3(value.x, value.y, localPos.z); }
        }
    }
}
