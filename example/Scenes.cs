/*
 * Builds the Start and Game scenes in code. They are registered in that order, so Start has index
 * 0 and Game index 1. Each build method creates objects through Make, deactivates some with Hidden
 * and wires buttons to the scripts' methods. Start holds the customer-service panel with its start
 * button. Game holds the camera, a UI canvas with joystick and end panels, seven spawn points, a
 * three-member player band led by the hero, fourteen enemies each with a four-point patrol route,
 * two prefabs and a pet, and then hands these to the Manager and Controller_ on one object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two scenes as Unity would load them: the objects the scripts look up or are handed, with
/// the values their Inspector fields would hold and the buttons wired as the scenes wire them.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Registration order gives the scene indices, and Program loads index 0.
        Engine.AddScene("Start", BuildStart);
        Engine.AddScene("Game", BuildGame);
    }

    static GameObject Make(string name, GameObject parent, Vector3 place, params Type[] types)
    {
        var go = new GameObject(name, types);
        // The parent is set first and the position after, so place is always a world position, not
        // an offset from the parent.
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.position = place;
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        // The engine neither wakes nor starts a hidden object's behaviours while it is inactive.
        go.SetActive(false);
        return go;
    }

    static GameObject Button(string name, GameObject parent, Action onClick)
    {
        var go = Make(name, parent, Vector3.zero, typeof(Button));
        if (onClick != null) go.GetComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    static void MainCamera()
    {
        Make("MainCamera", null, new Vector3(0, 6, -8), typeof(Camera), typeof(CameraPos)).tag = "MainCamera";
    }

    static void BuildStart()
    {
        MainCamera();
        var service = Make("CustomerService", null, Vector3.zero, typeof(CustomerService)).GetComponent<CustomerService>();
        // This must match the name the Game scene is registered under.
        service.NextLevelstr = "Game";
        Button("btnCustomerService", service.gameObject, null);
        Hidden(Button("btnHide", service.gameObject, null));
        Hidden(Make("Tips", service.gameObject, Vector3.zero));
        service.No1 = Hidden(Make("No1", service.gameObject, Vector3.zero));
        service.No2 = Hidden(Make("No2", service.gameObject, Vector3.zero));
        Button("btnStart", service.gameObject, service.StartGame);
        Make("UICommunicator", null, Vector3.zero, typeof(UICommunicator));
        Make("Currency", null, Vector3.zero, typeof(DontDestroyCurrency));
    }

    static void BuildGame()
    {
        MainCamera();
        Make("Level", null, Vector3.zero).tag = "LevelPar";

        var canvas = Make("UICanvas", null, Vector3.zero, typeof(CanvasScaler));
        Make("EnemyCountText", canvas, Vector3.zero, typeof(Text)).GetComponent<Text>().text = "剩余敌人：";
        var joystick = Make("Joystick", canvas, Vector3.zero, typeof(RectTransform));
        var knob = Make("Knob", joystick, Vector3.zero, typeof(RectTransform));

        var spawns = Make("Spawns", null, Vector3.zero);
        // Seven spawn points stand three apart on x: i = 0 gives x = -9, and i = 6 gives x = 9.
        var spawnPoints = Enumerable.Range(0, 7).Select(i => Make("" + i, spawns, new Vector3(3 * i - 9, 0, 0)).transform).ToArray();

        var playerRoot = Make("PlayerRoot", null, Vector3.zero);
        var band = Make("Band", playerRoot, Vector3.zero);
        // Band members stand two apart, one behind the other, at z = 0, -2 and -4.
        var members = Enumerable.Range(0, 3).Select(i => Make("" + i, band, new Vector3(0, 0, -2 * i))).ToList();
        Make("CameraPoint", band, Vector3.zero).tag = "PlayerCamera";
        var hero = Make("Hero", members[0], Vector3.zero, typeof(Animator), typeof(Collider),
            typeof(Player), typeof(PlayerCollider), typeof(PlayerCollision), typeof(RangeTrigger));
        hero.tag = "Player";
        Make("MainPos", hero, new Vector3(0, 2, 0));
        var weapon = Make("Weapon", hero, new Vector3(0, 1, 1), typeof(Collider));
        weapon.tag = "PlayerWeapon";
        weapon.GetComponent<Collider>().isTrigger = true;
        for (int i = 1; i < 3; i++) Make("Model", members[i], members[i].transform.position, typeof(Animator), typeof(Collider));

        // Made through Engine.Prefab, so the cleanup during a scene load skips it and it stays
        // outside the scene as a template.
        var playerModel = Engine.Prefab("PlayerModel");
        playerModel.AddComponent<Animator>();
        playerModel.AddComponent<Collider>();

        string[] materials = { Route.Materials_Path_cj1, Route.Materials_Path_cj2, Route.Materials_Path_cj3, Route.Materials_Path_cj8 };
        var enemies = Make("Enemies", null, Vector3.zero);
        var patrols = Make("Patrols", null, Vector3.zero);
        var routes = new List<Transform>();
        for (int i = 0; i < 14; i++)
        {
            // Enemies stand in a row at z = 20, four apart: i = 0 is at x = -26, and i = 13 is at
            // x = 26.
            var place = new Vector3(4 * i - 26, 0, 20);
            var slot = Make("" + i, enemies, place);
            var enemy = Make("Enemy", slot, place, typeof(Animator), typeof(Collider), typeof(CurrentCollision), typeof(EnemyCollider));
            enemy.tag = "Enemy1";
            enemy.GetComponent<Collider>().isTrigger = true;
            enemy.GetComponent<CurrentCollision>().ParentObject = enemy;
            Make("Bip", enemy, place, typeof(BipTrigger), typeof(Collider)).GetComponent<Collider>().isTrigger = true;
            var enemyWeapon = Make("Weapon", enemy, place + new Vector3(0, 1, 1), typeof(Collider));
            enemyWeapon.tag = "EnemyWeapon";
            enemyWeapon.GetComponent<Collider>().isTrigger = true;
            var body = Make("Body", enemy, place, typeof(SkinnedMeshRenderer));
            body.tag = "RootBody";
            // Materials cycle through the four paths by i % 4, so enemy 5 gets cj2, and a path
            // with no file loads as null.
            body.GetComponent<SkinnedMeshRenderer>().material = Resources.Load<Material>(materials[i % 4]);

            var route = Make("" + i, patrols, place);
            // Each route is a 6 by 6 square around its enemy, with corners numbered 0 to 3 going
            // round at offsets (-3,-3), (3,-3), (3,3) and (-3,3) on x and z.
            var corners = new[] { new Vector3(-3, 0, -3), new Vector3(3, 0, -3), new Vector3(3, 0, 3), new Vector3(-3, 0, 3) };
            for (int k = 0; k < 4; k++) Make("" + k, route, place + corners[k]);
            // Routes are collected in enemy order, so Emytrans[i] is the square around enemy i.
            routes.Add(route.transform);
        }

        var follower = Engine.Prefab("EnemyFollower");
        follower.tag = "Enemy1";
        follower.AddComponent<Animator>();
        follower.AddComponent<Collider>();
        Make("Body", follower, Vector3.zero, typeof(SkinnedMeshRenderer)).tag = "RootBody";

        var pets = Make("Pets", null, Vector3.zero);
        Make("Mouse", Make("1", pets, new Vector3(2, 0, -2)), new Vector3(2, 0, -2), typeof(Animator), typeof(MouseClip));

        var managerObject = Make("Manager", null, Vector3.zero, typeof(Manager), typeof(Controller_));
        var manager = managerObject.GetComponent<Manager>();
        var player = hero.GetComponent<Player>();
        // The exit prompt and the end-of-game panels start hidden, and their buttons call Manager
        // and Player methods directly.
        Hidden(Button("ExitGame", canvas, manager.ExitGame));
        Hidden(Button("NoExit", canvas, manager.NoExit));
        var win = Hidden(Make("WinGame", canvas, Vector3.zero));
        // A lambda is used because NextScene takes an argument, and it always passes 1.
        Button("Next", win, () => manager.NextScene(1));
        Button("Back", win, manager.GoBack);
        var defeated = Hidden(Make("Defeated", canvas, Vector3.zero));
        Button("Revive", defeated, player.BeginBorn);
        Button("Reload", defeated, player.SetLadBtnState);
        var gameOver = Hidden(Make("GameOver", canvas, Vector3.zero));
        Button("Start", gameOver, player.LoadSceneStart);

        manager.playerobj = members;
        manager.playerOriginObj = band;
        manager.PlayerModlePre = playerModel;
        manager.EnemyTrans = enemies;
        manager.NewObj = follower;
        manager.UICavans = canvas.transform;
        manager.PlayerPos = spawnPoints;
        manager.Emytrans = routes.ToArray();
        // Sized 14 to match the number of enemies made above.
        manager.waitTime = new float[14];
        manager.Anglestate = new float[14];
        manager.levelModel = new[] { Resources.Load<GameObject>(Route.level_1_Path), Resources.Load<GameObject>(Route.level_2_Path) };

        var controller = managerObject.GetComponent<Controller_>();
        // The casts rely on Make having been given RectTransform for the joystick and the knob.
        controller.bigRect = (RectTransform)joystick.transform;
        controller.smallRect = (RectTransform)knob.transform;
        controller.PlayerObj = hero;
        controller.smoothing = 0.2f;
    }
}
