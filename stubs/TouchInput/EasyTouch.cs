// Stand-in for the touch-input package: EasyTouch (the simple tap, its cameras and its 3D pick
// mask), Gesture, and ETCInput's joystick axes. The engine's part taps along a ray and sets axes.
using System.Collections.Generic;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public GameObject pickedObject;
    }

    public static class EasyTouch
    {
        public delegate void SimpleTapHandler(Gesture gesture);

        public static event SimpleTapHandler On_SimpleTap;

        static LayerMask pickableLayers3D = -1;

        public static List<Camera> touchCameras { get; } = new List<Camera>();
        public static bool enableAutoSelect { get; private set; } = true;
        public static bool autoUpdatePickedObject { get; private set; } = true;

        public static void AddCamera(Camera cam, bool guiCam)
        {
            if (!touchCameras.Contains(cam))
                touchCameras.Add(cam);
        }

        public static void RemoveCamera(Camera cam) => touchCameras.Remove(cam);

        public static void SetEnableAutoSelect(bool enable) => enableAutoSelect = enable;

        public static void SetAutoUpdatePickedObject(bool value) => autoUpdatePickedObject = value;

        public static LayerMask Get3DPickableLayer() => pickableLayers3D;

        public static void Set3DPickableLayer(LayerMask mask) => pickableLayers3D = mask;

        // A tap: with auto-select on, the object the ray hits on the pick mask is picked.
        public static void Tap(Ray ray)
        {
            var gesture = new Gesture();
            if (enableAutoSelect && Physics.Raycast(ray, out RaycastHit hit, float.PositiveInfinity, pickableLayers3D))
                gesture.pickedObject = hit.collider.gameObject;
            On_SimpleTap?.Invoke(gesture);
        }
    }
}

public static class ETCInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

    public static void SetAxis(string axisName, float value) => axes[axisName] = value;
}
