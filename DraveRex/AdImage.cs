/*
 * Builds a messaging frame's images as GameObjects: AdImage creates the object, optionally under a
 * parent image, and adds an AdImageBehaviour that stays disabled until Show(true). The behaviour
 * holds the texture that IsReady checks. It matches a click against the frame's close button and
 * creative objects and reports its own destruction to the frame.
 */
using UnityEngine;

namespace DraveRex
{
    ///One image of a messaging frame (background, creative or close button) on its own object.
    internal class AdImage
    {
        private readonly AdImageBehaviour behaviour;

        internal AdImage(string name, Vector3 position, AdImage parent)
        {
            this.GObj = new GameObject(name);
            if (parent != null)
            {
                this.GObj.transform.parent = parent.GObj.transform;
            }
            // The position is in world space, so it is not relative to the parent.
            this.GObj.transform.position = position;
            this.behaviour = this.GObj.AddComponent<AdImageBehaviour>();
            this.behaviour.enabled = false;
        }

        internal GameObject GObj { get; private set; }
        internal Rect Area { get; private set; }
        internal bool IsReady { get { return this.behaviour.texture != null; } }

        internal void SetOrientation(int x, int y, int height, int width)
        {
            // Height comes before width here, but Rect takes width then height, so
            // SetOrientation(0, 0, 50, 300) gives an area 300 wide and 50 high.
            this.Area = new Rect(x, y, width, height);
        }

        internal void SetTextureBytes(Texture2D texture)
        {
            this.behaviour.texture = texture;
        }

        internal void Show(bool show)
        {
            this.behaviour.enabled = show;
        }

        internal void Remove()
        {
            GameObject.Destroy(this.GObj);
        }
    }

    ///Shows an AdImage while enabled and passes its taps and its end on to the frame.
    internal class AdImageBehaviour : MonoBehaviour
    {
        internal Texture2D texture;
        private MessagingFrame frame;

        private void setMessage(MessagingFrame frame)
        {
            this.frame = frame;
        }

        private void OnClick()
        {
            if (this.frame.CloseButton.GObj == this.gameObject)
            {
                this.frame.OnMessageClosed();
            }
            else if (this.frame.AdCreative.GObj == this.gameObject)
            {
                this.frame.OnMessageClicked(Vector2.zero);
            }
        }

        private void OnDestroy()
        {
            // Remove also ends here, since destroying GObj destroys this component with it.
            this.frame.OnImageDestroyed();
        }
    }
}
