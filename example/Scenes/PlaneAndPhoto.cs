// The plane take-off (Scene3minigame) and the photo hunt (Scene4, Scene4minigame).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Builders
    {
        /// <summary>
        /// Shorthand that adds a component of type T to the object and returns it.
        /// </summary>
        static T Part<T>(GameObject go) where T : Component => go.AddComponent<T>();

        // ---- Scene3minigame: taps speed the plane up until it takes off; the bar counts down ----

        static void Scene3minigame()
        {
            PauseAndRestart();
            // The camera runs along the strip at the plane's speed; the plane keeps its place before it.
            Camera camera = MainCamera(5);
            PositionToSpeedConverter speed = Part<PositionToSpeedConverter>(camera.gameObject);

            GameObject planeGo = Obj("plane", 4, -2, null, "plane");
            // The plane stands at (4, -2), carries the "plane" tag and has a 3 by 1.5 box.
            Box(planeGo, 3, 1.5f);
            Part<SpriteRenderer>(planeGo);
            PlaneController plane = Part<PlaneController>(planeGo);
            plane.followCamera = camera;
            plane.speedControll = speed;
            plane.engine = Part<AudioSource>(planeGo);
            plane.engine.clip = Resources.Load<AudioClip>("Sounds/engine");
            // The air-resistance sprite sits 2 behind the plane's pivot, and the smoke sits 1
            // ahead of it.
            plane.airResistanceSprite = Part<SpriteRenderer>(Obj("airResistance", -2, 0, planeGo.transform));
            plane.smoke = Part<ParticleSystem>(Obj("smoke", 1, 0, planeGo.transform));
            // The smoke does not play when it awakes.
            plane.smoke.playOnAwake = false;
            // These values tune how the plane's speed drops and rises, up to a maximum speed of
            // 10.
            plane.speedDecrimentCoeff = 0.1f;
            plane.slowdownDelay = 1;
            plane.speedUpCoeff = 1;
            plane.maxSpeed = 10;

            GameObject gui = Obj("gui");
            plane.gui = Part<CanvasGroup>(gui);
            GameObject bar = Obj("bar", 0, 4.5f, gui.transform);
            Part<Slider>(bar);
            // The bar's SliderScript sits on the same object as its Slider. It runs for a time of
            // 20 and points back to the plane, so the plane and the bar each reach the other.
            plane.slider = Part<SliderScript>(bar);
            plane.slider.time = 20;
            plane.slider.plane = plane;

            GameObject screwGo = Obj("screw", -1.5f, 0, planeGo.transform);
            Animated(screwGo, new AnimatorMap().Add("spin"));
            GameObject gauge = Obj("speedometer", -7, 3.5f, gui.transform);
            Obj("dial", 0, 0, gauge.transform);
            Obj("needle", 0, 0, gauge.transform);
            // The gauge's fill starts empty.
            Part<Image>(Obj("fill", 0, 0, gauge.transform)).fillAmount = 0;
            // Both scripts are stored in a SpeedometrScript array, so ScrewRotationControll is a
            // SpeedometrScript, and one loop sets the same links on the gauge and the screw.
            foreach (SpeedometrScript s in new[] { Part<SpeedometrScript>(gauge), Part<ScrewRotationControll>(screwGo) })
            {
                s.planeScript = plane;
                s.speedControll = speed;
                // The screw is animated before this loop, so the lookup finds its Animator, which
                // plays the same "spin" clip for both scripts.
                s.screwAnimator = screwGo.GetComponent<Animator>();
                s.animName = "spin";
            }

            // The shadow starts under the plane at (4, -3) and follows the plane's transform and
            // controller.
            ShadowScaler shadow = Part<ShadowScaler>(Obj("shadow", 4, -3));
            shadow.plane = planeGo.transform;
            shadow.planeController = plane;

            // The game object shares its slider with the plane, so both read the same bar.
            Scene3minigame game = Part<Scene3minigame>(Obj("Scene3minigame"));
            game.slider = plane.slider;
            game.plane = plane;
            game.trail = Part<TrailRenderer>(Obj("trail", 1.5f, 0, planeGo.transform));
        }

        // ---- Scene4: the cartoon before and after the photo hunt ----

        static void Scene4()
        {
            MainCamera(5);
            GameObject cartoon = Obj("cartoon");
            // The single "play" clip lasts 4, with a Shot event at 2 and a LoadScene event at its
            // end.
            Animated(cartoon, new AnimatorMap().Add("play", 4, null, default, (2, "Shot"), (4, "LoadScene")));
            Part<SceneLoad>(cartoon);
        }

        // ---- Scene4minigame: photograph the wanted animals as the jungle scrolls by ----

        static readonly string[] photoAnimals = { "parrot", "monkey", "toucan", "snake", "frog" };

        static void Scene4minigame()
        {
            PauseAndRestart();
            MainCamera(5);
            // The wanted animals' pictures: the panel shows animalsCount of them.
            GoodAnimalsGenerator panel = Part<GoodAnimalsGenerator>(Obj("panel", 0, 4));
            // The panel shows 3 animals drawn from the 5 cards below.
            panel.animalsCount = 3;
            panel.animalsList = new List<GameObject>();
            foreach (string a in photoAnimals)
            {
                // Each card is named after its animal with "Card" added and is tagged with the
                // animal; the panel keeps prefabs of the cards, not the scene objects.
                GameObject card = Obj(a + "Card", 0, 0, null, a);
                Part<Image>(card);
                panel.animalsList.Add(Host.Prefab(card));
            }

            // The pool: the spawner's originals, kept out of the scene's view.
            GameObject pool = Obj("pool", 0, -20);
            // The pool starts inactive at y -20, and each original is itself inactive with its
            // AnimalScript disabled, so none of them act while they wait.
            pool.SetActive(false);
            var originals = new List<GameObject>();
            foreach (string a in photoAnimals)
            {
                GameObject animal = Obj(a, 0, 0, pool.transform, a);
                animal.SetActive(false);
                Part<SpriteRenderer>(animal);
                Box(animal, 1.5f, 1.5f);
                Part<AnimalScript>(animal).enabled = false;
                originals.Add(animal);
            }

            // The jungle scrolls its spawn points past the spawner (over the view) and then the destroyer.
            FreeParallax jungle = Part<FreeParallax>(Obj("jungle", 0, -2));
            jungle.Speed = 0.5f;
            jungle.wrapWidth = 25;
            Transform points = Obj("points", 0, 0, jungle.transform).transform;
            // Ten spawn points are tagged spawnPoint, running from x -11.25 to 11.25 in steps of
            // 2.5. They span 22.5, within the wrap width of 25.
            for (int i = 0; i < 10; i++) Box(Obj("point" + (i + 1), -11.25f + 2.5f * i, 0, points, "spawnPoint"), 0.5f, 0.5f, true);
            ObjectChekerBehaviour spawner = Part<ObjectChekerBehaviour>(Obj("spawner", 1, -2));
            // The spawner's box, 16 wide and centred at x 1, covers x -7 to 9; the destroyer's
            // thin box at x -8 lies just past its left edge.
            Box(spawner.gameObject, 16, 1, true);
            spawner.goodAnimalExemple = panel;
            // A spawn happens at every chance, and half of the spawns are wanted animals.
            spawner.spawnChance = 1;
            spawner.goodSpawnChance = 0.5f;
            spawner.animalsForSpawn = originals;
            ObjectChekerBehaviour destroyer = Part<ObjectChekerBehaviour>(Obj("destroyer", -8, -2));
            Box(destroyer.gameObject, 0.5f, 1, true);
            destroyer.CheckerState = ObjectChekerBehaviour.Status.destroyer;

            // The camera: the diaphragm's clip opens the overlay; the flash ring fills while a finger holds (hard).
            GameObject overlay = Obj("overlay");
            overlay.SetActive(false);
            GameObject ring = Obj("flashRing");
            ring.SetActive(false);
            Part<Image>(ring).fillAmount = 0;
            GameObject diaphragm = Obj("diaphragm");
            diaphragm.SetActive(false);
            // The diaphragm's clip lasts 0.5 and fires OverlayOn at 0.4, just before it ends.
            Animated(diaphragm, new AnimatorMap().Add("open", 0.5f, null, default, (0.4f, "OverlayOn")));
            PhotoCameraController cameraControll = Part<PhotoCameraController>(diaphragm);
            cameraControll.cameraDiaphragm = diaphragm;
            cameraControll.cameraOverlay = overlay;
            cameraControll.flashLoading = ring;
            Part<DiaphragmConroller>(diaphragm).cameraScript = cameraControll;
            Button cameraButton = Part<Button>(Obj("cameraButton", 7.5f, -4));
            // The camera button starts disabled, and its clicks go to the camera controller's
            // Click.
            cameraButton.interactable = false;
            cameraButton.onClick.AddListener(cameraControll.Click);

            // The photo: its tick (child 0) or cross (child 1) is stamped on before it flies off.
            GameObject photo = Obj("photo", 0, 0.5f);
            Part<SpriteRenderer>(photo);
            foreach (string mark in new[] { "tick", "cross" })
            {
                Transform m = Obj(mark, 0, 0, photo.transform).transform;
                // Both marks are scaled by 1.5 and start fully transparent, like the flash.
                m.localScale = new Vector3(1.5f, 1.5f, 1);
                Part<SpriteRenderer>(m.gameObject).color = Color.clear;
            }
            photo.SetActive(false);
            GameObject photoCamera = Obj("photoCamera");
            photoCamera.SetActive(false);
            GameObject flash = Obj("flash");
            Part<SpriteRenderer>(flash).color = Color.clear;

            GameObject game = Obj("MiniGame4");
            ScreenshotTaker shooter = Part<ScreenshotTaker>(game);
            shooter.camera1 = Part<Camera>(photoCamera);
            shooter.screenShotContainer = photo;
            // Three blank sprites serve as the fake photos.
            shooter.fakePhotos = new[] { Sprite.Blank("fake1"), Sprite.Blank("fake2"), Sprite.Blank("fake3") };
            MiniGame4 mini = Part<MiniGame4>(game);
            mini.cameraControll = cameraControll;
            mini.nullGameobject = Obj("nothing");
            mini.photo = photo;
            mini.pool = pool;
            mini.exempleAnimal = panel.gameObject;
            mini.photoOverlay = overlay;
            mini.spawner = spawner;
            mini.flash = Part<CameraFlashController>(flash);
            // The ring's Image is shared, so the mini game and the camera controller work on the
            // same flash ring.
            mini.flashLoading = ring.GetComponent<Image>();
            mini.cameraButton = cameraButton;
        }
    }
}
