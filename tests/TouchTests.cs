/*
 * Tests for the touch demo scripts that sit on EasyTouch's static settings. Taps are sent as rays
 * along +z, and CubeSelect turns the tapped Cube red and gives the previous one its blue back. The
 * UI scripts add or remove cameras and picking layers and toggle auto-select and auto-update.
 * Because SceneTest.Dispose does not reset EasyTouch, each test sets what it needs and puts the
 * switches back.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Xunit;

// The touch demos.
public class TouchTests : SceneTest
{
    [Fact]
    public void TappingACubeTurnsItRedAndGivesThePreviousCubeItsBlueBack()
    {
        // Taps pick objects only with auto-select on and a layer mask covering the boxes; -1
        // covers every layer.
        EasyTouch.SetEnableAutoSelect(true);
        EasyTouch.Set3DPickableLayer(-1);
        GameObject Box(string name, float x)
        {
            var box = Make(name);
            box.transform.position = new Vector3(x, 0, 5);
            box.AddComponent<Collider>();
            box.AddComponent<Renderer>();
            return box;
        }
        // Each ray starts at the given x and runs along +z, so it hits the box placed at that x.
        void TapAt(float x) => EasyTouch.Tap(new Ray(new Vector3(x, 0, 0), new Vector3(0, 0, 1)));
        Color Tint(GameObject box) => box.GetComponent<Renderer>().material.color;
        var first = Box("Cube", 0);
        var second = Box("Cube", 3);
        var sphere = Box("Sphere", 6);
        Make("Selector").AddComponent<CubeSelect>();
        var sphereTint = Tint(sphere);
        Time.RunFrame(0.1f);

        TapAt(0);
        Assert.Equal(Color.red, Tint(first));
        TapAt(3);
        Assert.Equal(new Color(0.23529412f, 0.56078434f, 0.7882353f), Tint(first));
        Assert.Equal(Color.red, Tint(second));
        // The sphere is not a Cube, so it keeps its tint. A tap at -5 hits nothing and leaves the
        // second cube selected.
        TapAt(6);
        TapAt(-5);
        Assert.Equal(Color.red, Tint(second));
        Assert.Equal(sphereTint, Tint(sphere));
    }

    [Fact]
    public void TouchDemoButtonsSwitchCamerasAndPickLayers()
    {
        var ui = Make("UI");
        var cameras = ui.AddComponent<MultiCameraUI>();
        cameras.cam2 = Make("Camera2").AddComponent<Camera>();
        cameras.cam3 = Make("Camera3").AddComponent<Camera>();
        cameras.AddCamera2(true);
        cameras.AddCamera3(true);
        // Cameras appear in touchCameras in the order they were added, and removing one keeps the
        // others.
        Assert.Equal(new[] { cameras.cam2, cameras.cam3 }, EasyTouch.touchCameras);
        cameras.AddCamera2(false);
        Assert.Equal(new[] { cameras.cam3 }, EasyTouch.touchCameras);
        // The last camera is removed too, so the shared list is empty for later tests.
        cameras.AddCamera3(false);

        var layers = ui.AddComponent<MultiLayerUI>();
        // The mask starts at bit 0. Layers 1 to 3 add and remove bits 8, 9 and 10 without touching
        // that starting bit.
        EasyTouch.Set3DPickableLayer(1);
        layers.Layer1(true);
        layers.Layer2(true);
        layers.Layer3(true);
        Assert.Equal(1 | 1 << 8 | 1 << 9 | 1 << 10, (int)EasyTouch.Get3DPickableLayer());
        layers.Layer2(false);
        Assert.Equal(1 | 1 << 8 | 1 << 10, (int)EasyTouch.Get3DPickableLayer());
        layers.Layer1(false);
        layers.Layer3(false);
        Assert.Equal(1, (int)EasyTouch.Get3DPickableLayer());

        layers.SetAutoSelect(false);
        layers.SetAutoUpdate(false);
        Assert.False(EasyTouch.enableAutoSelect || EasyTouch.autoUpdatePickedObject);
        // Both switches are turned back on because EasyTouch keeps them between tests.
        layers.SetAutoSelect(true);
        layers.SetAutoUpdate(true);
    }
}
