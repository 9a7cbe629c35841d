/*
 * Tests MobileScreenshotManager: capture from a camera and from the screen, the auto-show popup,
 * the capture cooldown and the paging gallery. The constructor builds the manager's hierarchy
 * while inactive, wires the scroll view and the popup, then activates it, with an 8x6 screen and a
 * product name that names the shot folder under persistentDataPath. A shot is checked by decoding
 * its written file and sampling one pixel.
 */
using System;
using System.IO;
using System.Threading;
using MobileScreenshot;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenshotTests : EngineTest
{
    MobileScreenshotManager manager;
    MobileScreenshotScrollView view;
    Camera camera;

    static T Ui<T>(string name, Transform parent, params Type[] more) where T : Component
    {
        // Every UI object gets a RectTransform along with T, plus any extra component types passed
        // in.
        GameObject go = new GameObject(name, typeof(RectTransform), typeof(T));
        foreach (Type type in more) go.AddComponent(type);
        go.transform.parent = parent;
        return go.GetComponent<T>();
    }

    // The manager's prefab as the scene holds it: the gallery and the auto-show popup, 8x6 shots.
    public ScreenshotTests()
    {
        Application.productName = "Rescue";
        Screen.SetResolution(8, 6, false);
        GameObject root = new GameObject("MobileScreenshotManager");
        // The root stays inactive until every field is wired, then is activated once everything is
        // in place.
        root.SetActive(false);
        manager = root.AddComponent<MobileScreenshotManager>();
        // The initial shot size matches the 8x6 screen resolution.
        manager.screenshotInitSize = new Vector2(8, 6);
        view = Ui<MobileScreenshotScrollView>("view", root.transform);
        view.pageRoot = Ui<RectTransform>("page", view.transform);
        view.elementPrefab = Ui<MobileScreenshotElement>("element", view.pageRoot, typeof(Image));
        view.loadingFlag = Ui<RectTransform>("loading", view.transform);
        view.leftButton = Ui<Button>("left", view.transform);
        view.rightButton = Ui<Button>("right", view.transform);
        view.pageIndexText = Ui<Text>("index", view.transform);
        manager.scrollViewCanvas = view;
        manager.screenshotAutoShow = Ui<MobileScreenshotAutoShow>("autoShow", root.transform);
        manager.screenshotAutoShow.element = Ui<MobileScreenshotElement>("shot", manager.screenshotAutoShow.transform, typeof(Image));
        root.SetActive(true);
        camera = new GameObject("camera", typeof(Camera)).GetComponent<Camera>();
        camera.gameObject.tag = "MainCamera";
    }

    static Color Decode(string path)
    {
        Texture2D tex = new Texture2D(2, 2);
        // LoadImage replaces the 2x2 placeholder size, so the decoded image must be 8x6, or 48
        // pixels.
        Assert.True(tex.LoadImage(File.ReadAllBytes(path)));
        Assert.Equal(48, tex.width * tex.height);
        return tex.pixels[20];
    }

    static void Shows(MobileScreenshotElement element, ScreenshotData data)
    {
        Assert.NotNull(data.sprite);
        // An element shows a shot when its Image holds that shot's sprite.
        Assert.Same(data.sprite, element.GetComponent<Image>().sprite);
    }

    [Fact]
    public void ShotsByCameraAndByScreen_PopUp_ThenPageInTheGalleryByDragAndButton()
    {
        camera.backgroundColor = Color.red;
        // A red camera background should give a red file in the product's folder.
        ScreenshotData byCamera = manager.GetScreenshot(camera);
        Assert.StartsWith(Path.Combine(Application.persistentDataPath, "Rescue"), byCamera.path);
        Assert.True(Decode(byCamera.path).r > 0.9f && Decode(byCamera.path).g < 0.1f);
        // The popup appears with the shot and is hidden again by 2.1 s.
        Assert.True(manager.screenshotAutoShow.gameObject.activeSelf);
        Shows(manager.screenshotAutoShow.element, byCamera);
        Engine.Run(2.1f);
        Assert.False(manager.screenshotAutoShow.gameObject.activeSelf);

        // Files are named by the clock's second.
        int second = DateTime.Now.Second;
        while (DateTime.Now.Second == second) Thread.Sleep(20);
        camera.backgroundColor = Color.green;
        ScreenshotData byScreen = null;
        // The callback form stores the screen shot, which the test reads only after a frame has
        // run.
        manager.GetScreenshot(data => byScreen = data);
        Engine.Frame(0.02f);
        Assert.True(Decode(byScreen.path).g > 0.9f && Decode(byScreen.path).r < 0.1f);

        manager.Show();
        Engine.Frame(0.02f);
        // Show pauses time and opens on the first of the two shots.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("1 / 2", view.pageIndexText.text);
        Shows(view.currentElement, manager.dataList[0]);
        // A drag of just over half a page, 100 wide, goes on to the next page.
        view.OnBeginDrag();
        view.PagePosition = -60;
        Engine.Frame(0.02f);
        view.OnEndDrag();
        // After the snap, the second page shows the screen shot.
        Engine.Run(1.1f);
        Assert.Equal("2 / 2", view.pageIndexText.text);
        Assert.Equal(byScreen.path, view.currentData.path);
        Shows(view.currentElement, view.currentData);
        // Stepping forward from page 2 of 2 wraps to page 1.
        view.PageStep(1);
        Engine.Run(1.1f);
        Assert.Equal("1 / 2", view.pageIndexText.text);
        manager.Hide();
        // Hide restores normal time.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Capture_WaitsOutItsCooldownInUnscaledTime()
    {
        // An Android data path without its Android segment keeps the shots under it.
        Application.platform = RuntimePlatform.Android;
        ScreenshotData shot = manager.GetScreenshot(camera);
        Application.platform = RuntimePlatform.LinuxPlayer;
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Rescue", shot.shotFileName)));
        // A second camera shot right away returns null because of the cooldown, and the callback
        // form does not fire within a frame.
        Assert.Null(manager.GetScreenshot(camera));
        bool called = false;
        manager.GetScreenshot(data => called = true);
        Engine.Frame(0.02f);
        Assert.False(called);
        // With time scale at zero, 0.92 s after the first shot capture is still blocked, and by
        // 1.12 s it works; the wait runs on unscaled time.
        Time.timeScale = 0;
        Engine.Run(0.9f);
        Assert.Null(manager.GetScreenshot(camera));
        Engine.Run(0.2f);
        Assert.NotNull(manager.GetScreenshot(camera));
    }

    [Fact]
    public void Gallery_WrapsItsIndexAndRing_AndFreesShotsOutsideThePreloadWindow()
    {
        string folder = Path.Combine(Application.persistentDataPath, "Rescue");
        Directory.CreateDirectory(folder);
        byte[] jpg = new Texture2D(8, 6).EncodeToJPG();
        // Seven identical JPG files in the shot folder, with a preload window of five.
        for (int i = 0; i < 7; i++) File.WriteAllBytes(Path.Combine(folder, "2024010100000" + i + ".jpg"), jpg);
        manager.preLoadDataLimit = view.preLoadDataLimit = 5;
        manager.Show();
        Engine.Frame(0.02f);
        // Page 3 is the fourth shot; with two on each side, shots 1 to 5 stay loaded and 0 and 6
        // are freed.
        view.ShowPageElement(3, true);
        Engine.Frame(0.02f);
        Assert.True(manager.dataList[6].tex == null);
        Assert.True(manager.dataList[0].tex == null);

        // Page -1 is the last shot; the window of two on each side reaches 1 across the wrap.
        view.ShowPageElement(-1, true);
        Engine.Frame(0.02f);
        Assert.Equal("7 / 7", view.pageIndexText.text);
        // The current element is aligned with the page position.
        Assert.Equal(0, view.currentElement.Position + view.PagePosition);
        Shows(view.currentElement, manager.dataList[6]);
        // The window around index 6 holds 4, 5, 6, 0 and 1, so 2 and 3 are freed.
        Assert.False(manager.dataList[1].tex == null);
        Assert.False(manager.dataList[4].tex == null);
        Assert.True(manager.dataList[2].tex == null);
        Assert.True(manager.dataList[3].tex == null);
        // A lap to the left, page -4 is the fourth shot: the last one leaves the window.
        view.ShowPageElement(-4, true);
        Engine.Frame(0.02f);
        Assert.True(manager.dataList[6].tex == null);
        Assert.False(manager.dataList[5].tex == null);

        // Past five laps the index and the page shift back together.
        view.ShowPageElement(36, true);
        Assert.Equal("2 / 7", view.pageIndexText.text);
        // 36 = 5 × 7 + 1, so index 1 shows as 2 / 7 and the page position comes back to -100, one
        // 100-wide page.
        Assert.Equal(-100, view.PagePosition);

        // A shot deleted between two shows leaves the gallery.
        string gone = manager.dataList[2].path;
        // The file is removed on disk, and the next Show rescans the folder and finds six shots.
        File.Delete(gone);
        manager.Show();
        Assert.Equal(6, manager.dataList.Count);
        Assert.DoesNotContain(manager.dataList, data => data.path == gone);
    }
}
