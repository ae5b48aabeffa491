// Does the engine's part: builds each screen's objects (a blank GUITexture of a design size at a
// viewport position stands for each piece of art), adds the game's scripts as the scenes would and
// runs frames. A step is a screen to open, a number of seconds to let pass, or an object to tap.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Example
{
    // name, viewport x and y, width and height in the 1280-pixel design; a * makes a GUIText.
    // Popups, rate-me and the pause menu start where the code's Out methods send them.
    const string popup = "BG 0 0 1280 720,LevelPopUp .25 1 640 420,Moregames_Btn .6 -1 224 80,Loading_bg 0 0 1280 720,Loading_text .4 .45 256 64,*Time 2 .45,*Score 2 .38";

    static readonly Dictionary<string, string> screens = new Dictionary<string, string>
    {
        ["Level"] = "BG 0 0 1280 720,Pause_Btn .02 .85 96 96,Timer_Strip .38 .9 320 64,Mission_Strip .7 .9 320 64,"
            + "PauseScreen .3 1 512 420,PauseTitle .4 1 256 64,Pause_mainmenu .42 -1 224 64,Pause_moregames .42 -1 224 64,"
            + "Pause_reset .42 -1 224 64,Pause_close .62 2 64 64,Cam_Front .6 .02 80 80,Cam_Back .68 .02 80 80,"
            + "Cam_Top .76 .02 80 80,Cam_Right .84 .02 80 80,Cam_Left .92 .02 80 80,Health_BG .02 .75 240 32,"
            + "Health .02 .75 220 24,*Timer_Game .4 .92,*Level_name .72 .92",
        ["LevelComplete"] = popup + ",Bg_Black 0 0 1280 720,Bg_RateMe .25 1 640 400,Congratulations .35 1 384 64,"
            + "LevelCompleteTitle .35 1 384 64,Continue_Btn .42 -1 224 80,Share_Btn .25 -1 224 80,Yes 1 .3 160 64,No -1 .3 160 64",
        ["LevelFailed"] = popup + ",LevelFailedTitle .35 1 384 64,Retry_Btn .42 -1 224 80,Mainmenu_Btn .25 -1 224 80",
        ["Help"] = "HelpFrame 0 0 1280 720",
    };

    static readonly List<GameObject> kept = new List<GameObject>();
    static bool over;

    public static void Main(string[] steps)
    {
        if (steps.Length == 0) Console.WriteLine("usage: dotnet run --project example -- Level12|LevelComplete|LevelFailed|Help|SECONDS|OBJECT ...");
        Run(steps);
    }

    public static void Run(params string[] steps)
    {
        if (kept.Count == 0) Boot();
        over = false;
        foreach (var step in steps)
        {
            if (over) break;
            if (float.TryParse(step, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                Frames((int)Math.Round(seconds / Engine.frameLength));
            else if (Regex.IsMatch(step, @"^Level\d+$") || screens.ContainsKey(step))
            {
                Open(step);
                Frames(1);
            }
            else Tap(step);
            Print(step);
        }
    }

    // What the game's first scene keeps alive: the ad object and the store.
    static void Boot()
    {
        kept.Add(new GameObject("gameConfigs"));
        kept[0].AddComponent<gameConfigs>();
        kept.Add(new GameObject("InApps"));
        kept[1].AddComponent<OBMENOInApps>().allSkus = "noads,allcars,levels,money1,money2,money3,money4,pack8,pack9"
            .Split(',').Select(id => "com.example.stuntapp." + id).ToArray();
        kept[1].AddComponent<OBMENOInAppManager>();
        Frames(1);
    }

    static void Open(string name)
    {
        if (name == "Menu")
        {
            over = true;
            return;
        }
        foreach (var o in Engine.objects.Except(kept).ToList()) UnityEngine.Object.Destroy(o);
        Application.loadedLevelName = name;
        var level = Regex.Match(name, @"^Level(\d+)$");
        var screen = level.Success ? "Level" : name;
        foreach (var f in screens[screen].Split(',').Select(piece => piece.Split(' ')))
        {
            var go = new GameObject(f[0].TrimStart('*'));
            go.transform.position = new Vector3(Number(f[1]), Number(f[2]), 0);
            if (f[0][0] == '*') go.AddComponent<GUIText>();
            else go.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, Number(f[3]), Number(f[4]));
        }
        var scripts = new GameObject(screen);
        switch (screen)
        {
            case "Level":
                GameManagerScript.SharedInstance.current_level_playing = int.Parse(level.Groups[1].Value);
                var camera = new GameObject("Main Camera");
                camera.AddComponent<Camera>();
                camera.AddComponent<CamManager>();
                scripts.AddComponent<GameUI>();
                break;
            case "LevelComplete":
                var complete = scripts.AddComponent<LevelComplete>();
                (complete.loading, complete.loading_bg, complete.loading_text) = Loading();
                break;
            case "LevelFailed":
                var fail = scripts.AddComponent<LevelFail>();
                (fail.loading, fail.loading_bg, fail.loading_text) = Loading();
                break;
            case "Help":
                GameObject.Find("HelpFrame").AddComponent<HelpScript>();
                break;
        }
    }

    // The popups' loading overlay, which the scenes hand in through the inspector; it starts hidden.
    static (GameObject, GUITexture, GUITexture) Loading()
    {
        var loading = new GameObject("Loading");
        loading.SetActive(false);
        return (loading, GameObject.Find("Loading_bg").guiTexture, GameObject.Find("Loading_text").guiTexture);
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    // Runs frames; a screen that the code loads is opened before the next frame.
    static void Frames(int count)
    {
        while (count-- > 0)
        {
            Engine.Frame();
            var next = Application.levelToLoad;
            Application.levelToLoad = null;
            if (next != null && !over) Open(next);
        }
    }

    // Presses, then releases, at the centre of the object's screen rect.
    static void Tap(string name)
    {
        var target = GameObject.Find(name);
        if (!target)
        {
            Console.WriteLine("no " + name + " on screen");
            return;
        }
        var rect = target.guiTexture.GetScreenRect();
        Engine.Press(new Vector3(rect.x + rect.width / 2, rect.y + rect.height / 2, 0));
        Frames(1);
        Engine.Release();
        Frames(1);
        if (!target) Console.WriteLine(name + " gone");
    }

    static void Print(string step)
    {
        var texts = Engine.objects.Select(o => o.guiText).Where(t => t).Select(t => t.gameObject.name + ": " + t.text);
        var cam = Camera.main ? Camera.main.GetComponent<CamManager>() : null;
        Console.WriteLine("[" + step + "] " + string.Join(", ", texts) + " | Money " + PlayerPrefs.GetInt("Money")
            + (cam ? " | camera switch_cam " + cam.switch_cam + ", change_cam " + cam.change_cam + ", cam_pos_id " + cam.cam_pos_id : ""));
    }
}
