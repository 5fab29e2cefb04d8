// The Player's touch input for NGUI screens, standing in for the finger and UICamera's event
// delivery: a tap on the object at a hierarchy path, a finger held down on it, moved and lifted,
// text typed into an input, and what each object shows (for the `show` command).
using System.Collections.Generic;
using UnityEngine;

namespace PlayerHost
{
    public static class NguiInput
    {
        /// <summary>Taps the active object at the path (root name / child / ...), as UICamera
        /// delivers a tap: OnPress(true), OnPress(false), then OnClick to each of its scripts in
        /// order (UIEventListener, UIButton, UIToggle and the game's own). False when there is no
        /// such object or it takes no events (its layer is masked off, its button or collider off).</summary>
        public static bool Click(string path)
        {
            GameObject go = Touch(path);
            if (go == null) return false;
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            if (go) go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            if (go && go.activeInHierarchy) go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            UICamera.currentTouch = null;
            return true;
        }

        /// <summary>Puts a finger down on (or lifts it from) the active object at the path, as
        /// UICamera delivers it: OnPress(true) (or OnPress(false)) to each of its scripts; what
        /// happens while it is held is the scripts' own doing. False as for Click.</summary>
        public static bool Press(string path, bool pressed)
        {
            GameObject go = Touch(path);
            if (go == null) return false;
            go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
            UICamera.currentTouch = null;
            return true;
        }

        /// <summary>Moves the finger held on the active object at the path by delta (screen
        /// pixels), as UICamera delivers a drag: the touch moves, then OnDrag(delta) goes to each
        /// of its scripts. False as for Click.</summary>
        public static bool Drag(string path, Vector2 delta)
        {
            GameObject go = Touch(path);
            if (go == null) return false;
            UICamera.currentTouch.pos += delta;
            go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
            UICamera.currentTouch = null;
            return true;
        }

        /// <summary>The object a touch at the path lands on, with UICamera's current camera and
        /// touch set to it; null when there is none or it takes no events.</summary>
        static GameObject Touch(string path)
        {
            GameObject go = Player.Find(path);
            if (go == null) return null;
            UICamera handler = UICamera.eventHandler;
            if (handler != null && (handler.eventReceiverMask & (1 << go.layer)) == 0) return null;
            foreach (Collider col in go.GetComponents<Collider>()) if (!col.enabled) return null;
            foreach (UIButton button in go.GetComponents<UIButton>()) if (!button.isEnabled) return null;

            UICamera.currentCamera = handler != null ? handler.cachedCamera : null;
            var touch = new UICamera.MouseOrTouch { current = go, pressed = go };
            if (UICamera.currentCamera != null) touch.pos = UICamera.currentCamera.WorldToScreenPoint(go.transform.position);
            UICamera.currentTouch = touch;
            return go;
        }

        /// <summary>Sets the text of the UIInput at the path and submits it.</summary>
        public static bool Type(string path, string text)
        {
            GameObject go = Player.Find(path);
            UIInput[] inputs = go == null ? new UIInput[0] : go.GetComponents<UIInput>();
            if (inputs.Length == 0) return false;
            inputs[0].value = text;
            inputs[0].Submit();
            return true;
        }

        /// <summary>What the object shows: its label's text, its sprite's name, its toggle's state.</summary>
        public static string Describe(GameObject go)
        {
            var parts = new List<string>();
            foreach (UILabel label in go.GetComponents<UILabel>()) parts.Add("\"" + (label.text ?? "").Replace("\n", "\\n") + "\"");
            foreach (UISprite sprite in go.GetComponents<UISprite>())
                if (!string.IsNullOrEmpty(sprite.spriteName)) parts.Add("sprite=" + sprite.spriteName);
            foreach (UIToggle toggle in go.GetComponents<UIToggle>()) parts.Add(toggle.value ? "on" : "off");
            return string.Join(" ", parts);
        }
    }
}
