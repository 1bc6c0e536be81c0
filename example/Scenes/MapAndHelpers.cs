// Scene14map, the map, with the companion app button, the screen fit, and the scene helpers (a drifting balloon on two lines, a turning windmill, a title that flies out,
// a timer, a collider gizmo).
using System.Collections.Generic;
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Builders
    {
        /// <summary>The chapter that each map button opens, by openIndex 1..9: progress N opens button N.</summary>
        static readonly Scenes[] mapChapters = { Scenes.Scene4, Scenes.Scene5, Scenes.Scene6_2, Scenes.Scene9minigame, Scenes.Scene10,
            Scenes.Scene16minigame9, Scenes.Scene6_4, Scenes.Scene17minigame11, Scenes.Scene18minigame12walk };

        /// <summary>Objects name1..nameN in a row from (x, y), dx apart.</summary>
        static Transform[] Row(string name, int count, float x, float y, float dx, Transform parent = null)
        {
            var row = new Transform[count];
            for (int i = 0; i < count; i++) row[i] = Obj(name + (i + 1), x + dx * i, y, parent).transform;
            return row;
        }

        // ---- Scene14map: the map ----

        static void Scene14map()
        {
            Camera camera = MainCamera(4.8f);
            var fit = camera.gameObject.AddComponent<CameraAspectBehaviour>();
            fit.camToResize = camera;
            fit.cameraZoom16_9 = 5;
            fit.cameraZoom4_3 = 6.6f;

            // A button per chapter, shut until its opener says otherwise, with a path of four hidden pieces.
            var buttons = new List<Button>();
            for (int i = 1; i <= mapChapters.Length; i++)
            {
                Scenes chapter = mapChapters[i - 1];
                Button button = UI("level" + i, -8 + 1.6f * i, i % 2 == 0 ? 1.5f : -1.5f).AddComponent<Button>();
                button.interactable = false;
                button.onClick.AddListener(() => SceneLoader.Instance.SwitchToScene(chapter));
                Transform path = Obj("path" + i).transform;
                foreach (Transform piece in Row("path" + i + "_", 4, -8.8f + 1.6f * i, 0, 0.4f, path)) piece.gameObject.SetActive(false);
                var opener = button.gameObject.AddComponent<ButtonLevelOpener>();
                opener.openIndex = i;
                opener.path = path;
                buttons.Add(button);
            }
            Obj("MapController").AddComponent<MapController>().sceneButtons = buttons.ToArray();

            Transform sky = Obj("sky", 0, 3.5f).transform;
            var animation = Obj("MapAnimationManager").AddComponent<MapAnimationManager>();
            animation.clouds = Row("cloud", 4, -6, 0, 4, sky);
            animation.wavesWaypoints = Row("wavePoint", 6, -8, -4, 3);
            animation.waves = Row("wave", 6, -8, -4, 3);
            animation.ripples = Row("ripple", 2, -3, -3, 5);
            animation.waterfalls = Row("waterfall", 2, 2, 2, 3);

            GameObject app = UI("appButton", 8, -4.5f);
            app.AddComponent<Button>().onClick.AddListener(app.AddComponent<LounchApp>().Press);
            Resize skyFit = sky.gameObject.AddComponent<Resize>(), appFit = app.AddComponent<Resize>();
            skyFit.yOffset = 1.5f;
            appFit.xOffset = -1.5f;
            appFit.yOffset = -1.5f;
            appFit.scaleX = appFit.scaleY = 1.3f;
            fit.toResize = new[] { skyFit, appFit };

            // The scene helpers.
            GameObject balloon = Obj("balloon", -6, 1);
            balloon.AddComponent<SOmobileFX_MoveBy>().moveby = new Vector3(0.1f, 0.05f, 0);
            balloon.AddComponent<BoxCollider2D>();
            balloon.AddComponent<visibleCollider>();
            GameObject rope = Obj("rope", -6.5f, -1), line = Obj("line", -5.5f, -1);
            rope.AddComponent<LineRenderer>().positionCount = 2;
            rope.AddComponent<Rope>().node = balloon.transform;
            line.AddComponent<LineRenderer>().positionCount = 2;
            line.AddComponent<LineRender>().node = balloon.transform;
            Obj("windmill", 5, -1).AddComponent<SOmobileFX_Rotate>().rotation = new Vector3(0, 0, -45);
            // The title's fly-out clip ends with its event; then the hand's animation points at the map.
            GameObject title = Obj("title", 0, 4), hand = Obj("hand", -6.4f, -2.5f);
            hand.AddComponent<Animation>();
            Animated(title, new AnimatorMap().Add("flyOut", 1, "shown", default, (1f, "FlyOutEnded")).Add("shown"));
            title.AddComponent<SOMobileFXFlyOutGUI>().animatedObject = hand;
            Obj("timer").AddComponent<SimpleTimer>();
        }
    }
}
