/*
 * Draws a translucent black layer over the whole screen and a centred loading image that turns a
 * little on every call to OnGUI. The constructor loads the image from Resources and builds a 1×1
 * background texture. The owner must call OnGUI from a Unity OnGUI callback each time it should be
 * drawn. The angle is kept between calls, so the turn goes on from where the previous call left
 * off.
 */
using UnityEngine;

namespace Assets.Scripts.GUI
{
    /// <summary>
    ///     This class draws a loading circle to a proper scaled GUI environment.
    ///
    ///     Calling GUI.DrawTexture, NOT EVERYTHING works on scaled environments ;)
    /// </summary>
    public class LoadingView
    {
        private const float backgroundOpacity = 0.6f;
        /// <summary>
        /// Degrees added to the angle on each OnGUI call, not per second, so the speed depends on
        /// how often OnGUI runs.
        /// </summary>
        private const float loadingSpinVelocity = 5f;

        private const string DEBUG_TAG = "Assets.Scripts.GUI.LoadingView => ";

        private Texture2D loadingTexture;
        private Texture2D backgroundLayerTexture;

        private float loadingAngle;

        public LoadingView()
        {
            loadingTexture = Resources.Load<Texture2D>("Sprites/loading_circle");

            backgroundLayerTexture = new Texture2D(1,1);
            Color backgroundColor = Color.black;
            backgroundColor.a = backgroundOpacity;
            backgroundLayerTexture.SetPixel(0,0,backgroundColor);
            backgroundLayerTexture.Apply();
        }

        public void OnGUI()
        {
            var pW = Screen.width;
            var pH = Screen.height;
            var pR = pW*1f/pH;

            // RotateAroundPivot changes GUI.matrix, so the matrix is saved here and put back after
            // the draw; without that, later GUI code would be drawn rotated.
            Matrix4x4 guiMatrix = UnityEngine.GUI.matrix;

            UnityEngine.GUI.DrawTexture (new Rect(0, 0, pW, pH), backgroundLayerTexture ,ScaleMode.StretchToFill, true);

            // Width follows screen aspect: a 256 px texture on 1920×1080 gives 256 × 1.778 × 0.3 ≈
            // 136.5; height then keeps the texture's own proportions.
            var width = loadingTexture.width * pR * 0.3f;
            var height = width * (loadingTexture.height*1f/loadingTexture.width); 

            var loadingRect = new Rect((pW-width)/2, (pH-height)/2, width, height);

            GUIUtility.RotateAroundPivot (loadingAngle, new Vector2(loadingRect.xMin + loadingRect.width*0.525f , loadingRect.yMin + loadingRect.height*0.5f));
            UnityEngine.GUI.DrawTexture(loadingRect, loadingTexture, ScaleMode.StretchToFill, true, width/height);

            UnityEngine.GUI.matrix = guiMatrix;

            // The modulo keeps the angle in [0, 360): 355 + 5 gives 0.
            loadingAngle = (loadingAngle + loadingSpinVelocity) % 360;
        }
    }
}
