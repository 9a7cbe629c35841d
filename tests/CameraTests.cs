/*
 * Checks four camera behaviours by building objects, advancing time with Engine.Frame and
 * Engine.Run, and asserting which objects are active, how the fade canvas is set, and where each
 * camera ends up. Engine.Frame takes one step of the given length, and Engine.Run advances the
 * given number of seconds. The assertions are checkpoints in time, so each one depends on how much
 * time the Run calls before it have added up. Input axes set with Engine.SetAxis keep their value
 * across later frames until they are set again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraTests : EngineTest
{
    [Fact]
    public void TaskCameras_FromCameraSpcData_SwitchAtTheDarkOfTheFade_AndBack()
    {
        LevelScene s = new LevelScene(new Vector3(0, 10, 0), true);
        GameObject a = new GameObject("CamA", typeof(Camera));
        GameObject b = new GameObject("CamB", typeof(Camera));
        GameObject level = new GameObject("LevelCameras");
        // The object is inactive while the component is added and its list is filled. Unity
        // semantics run Awake and OnEnable on SetActive(true), which comes after the list is set,
        // not inside AddComponent, which comes before it.
        level.SetActive(false);
        level.AddComponent<CameraSpcData>().list = new[] { "CamA", "CamB" };
        level.SetActive(true);
        GameObject black = new GameObject("Black", typeof(Image), typeof(Canvas));
        black.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        black.AddComponent<BlackCanvas>();
        Engine.Frame(0.02f);
        // After one frame, both task cameras listed in the data are expected to be switched off.
        Assert.False(a.activeSelf);
        Assert.False(b.activeSelf);

        s.rule.ChangeCameraTo("CamB", true);
        Engine.Run(0.5f);
        // Half a second into the faded switch, the player camera is still on and the black canvas
        // sits in front with sortingOrder 2.
        Assert.True(s.playerCamera.activeSelf);
        Assert.False(b.activeSelf);
        Assert.Equal(2, black.GetComponent<Canvas>().sortingOrder);
        Engine.Run(1.1f);
        // By 1.6 s in total, at the dark point of the fade, CamB has taken over from the player
        // camera.
        Assert.True(b.activeSelf);
        Assert.False(s.playerCamera.activeSelf);
        Engine.Run(0.6f);
        // After 2.2 s the fade is fully clear again, and the canvas drops back behind at -2.
        Assert.Equal(0f, black.GetComponent<Image>().color.a);
        Assert.Equal(-2, black.GetComponent<Canvas>().sortingOrder);

        // With false, the switch is expected at once: the checks below run without advancing any
        // time.
        s.rule.ChangeCameraTo("CamA", false);
        Assert.True(a.activeSelf);
        Assert.False(b.activeSelf);
        s.rule.ChangeCameraBack();
        Assert.False(a.activeSelf);
        Assert.True(s.playerCamera.activeSelf);
    }

    [Fact]
    public void CameraTest_FollowsBehindItsTarget_AndRightsItsRollWhenTheTargetIsUpsideDown()
    {
        Transform target = new GameObject("Target").transform;
        target.eulerAngles = new Vector3(0, 90, 0);
        CameraTest cam = new GameObject("Cam").AddComponent<CameraTest>();
        cam.target = target;
        cam.angleDamping = new Vector3(5, 5, 0);
        cam.autoRotate = true;
        Engine.Run(3);
        // Yaw 90 turns the target's forward toward +x, so the camera is expected 5 units behind
        // it, at (-5, 0, 0).
        LevelScene.Near(new Vector3(-5, 0, 0), cam.transform.position);

        target.eulerAngles = new Vector3(0, 90, 180);
        Engine.Run(5);
        // A roll of 180 turns the target upside down, and the camera's wanted roll is expected to
        // follow it to about 180 degrees.
        Assert.InRange(cam.wantAngle.z, 179f, 181f);
    }

    [Fact]
    public void CameraTouchCtrl_TurnsWithTouch_ClampsPitch_AndResetsOnItsNotification()
    {
        CameraTouchCtrl cam = new GameObject("Cam").AddComponent<CameraTouchCtrl>();
        cam.autoRoat = false;
        cam.angle = new Vector3(10, 0, 0);
        Engine.Frame(0.02f);
        // 800f / 1280 * 0.5f works out to 0.3125.
        Assert.Equal(800f / 1280 * 0.5f, cam.speed);
        Engine.SetAxis("TX", 2400);
        Engine.SetAxis("TY", -1000);
        Engine.Run(1);
        // An input of 2400 times a speed of 0.3125 gives 750 degrees of yaw over 1 s. The -1000
        // pitch input would go far past the limit, so pitch is expected to stop at exactly 89.
        Assert.InRange(cam.angle.y, 749f, 751f);
        Assert.Equal(89f, cam.angle.x);

        Engine.SetAxis("TX", 0);
        Engine.SetAxis("TY", 0);
        Engine.Run(3);
        NotificationCenter.DefaultCenter.PostNotification(null, "ResetCamera");
        Assert.Equal(new Vector3(10, 0, 0), cam.angle);
        // Whole turns are dropped first, so the camera eases back from 30 degrees.
        Engine.Run(0.2f);
        // 750 degrees less two whole turns of 360 leaves 30, so after 0.2 s of easing the yaw must
        // lie between 0 and 30.
        Assert.InRange(cam.transform.eulerAngles.y, 0f, 30f);
    }

    [Fact]
    public void CarCameraCtrl_SwingsToItsPlaceBehindTheCar_AtItsDistance()
    {
        Transform car = new GameObject("Car").transform;
        car.eulerAngles = new Vector3(0, 90, 0);
        CarCameraCtrl cam = new GameObject("Cam").AddComponent<CarCameraCtrl>();
        cam.transform.position = new Vector3(0, 0, 10);
        cam.target = car;
        cam.distance = 6;
        cam.dir = new Vector3(0, 0, -1);
        cam.changeSpeed = 2;
        Engine.Run(1);
        // The car is at the origin, so within 1 s the camera is expected to already hold its
        // 6-unit distance from it.
        Assert.InRange(Vector3.Distance(car.position, cam.transform.position), 5.99f, 6.01f);
        Engine.Run(5);
        // The car faces +x, so its back, (0, 0, -1), points to -x. Six units along it gives (-6,
        // 0, 0), and the camera should look along +x at the car.
        LevelScene.Near(new Vector3(-6, 0, 0), cam.transform.position);
        LevelScene.Near(Vector3.right, cam.transform.forward);
    }
}
