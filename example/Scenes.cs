/*
 * Builds in code the objects each of the four scenes would hold. Register maps build indexes 0–3
 * to builder methods on Host. Each builder creates GameObjects with Make, adds components, and
 * fills their fields: public ones directly and others through Set's reflection. The main menu and
 * gameplay builders each call BuildSoundController, so each of those scenes gets its own
 * SoundController; the map scenes hold one named object apiece. Skus, Screens and Stats are read
 * by position or by name, so their order and spelling tie into the ads manager, menu screens and
 * weapon card fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using FPSWeapons;
using SelnoRel;
using ThirdPersonCover;
using UltimateAIPack;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the objects each scene would hold, with the fields the scene would set. Private
    /// serialized fields are set by reflection, as Unity's loader does.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Layer given to the ground object. The hit masks derive from it as 1 &lt;&lt; 8 = 256, a
        /// mask that selects only this layer.
        /// </summary>
        public const int GroundLayer = 8;

        /// <summary>
        /// Index 0 is the ad-removal product. Weapon skus follow in InventoryType order, so a
        /// weapon's sku sits at its enum value plus one: SMG (0) gives weapon_smg and Blaster (10)
        /// gives weapon_blaster.
        /// </summary>
        public static readonly string[] Skus = { "remove_ads", "weapon_smg", "weapon_pdr", "weapon_rifle", "weapon_sniper",
            "weapon_m64c", "weapon_qk", "weapon_rpg", "weapon_cq16", "weapon_carbine", "weapon_remoter", "weapon_blaster" };

        /// <summary>
        /// Position matters. BuildMainMenu makes only index 1 active, hangs the sliders on 6, the
        /// loading component on 4 and the store on 3, while BuildMissions uses 2, 7 and 8.
        /// </summary>
        static readonly string[] Screens = { "ExitScreen", "MainScreen", "ModeScreen", "StoreScreen", "LoadingScreen",
            "MoreGamesScreen", "SettingsScreen", "Missions1-15", "Missions16-30", "StoreView" };

        /// <summary>
        /// Names of WeaponDetail stat fields. The same name with the suffix Filler names the field
        /// for that stat's bar image.
        /// </summary>
        static readonly string[] Stats = { "damage", "fireRate", "accuracy", "ammo", "zoom", "range" };

        /// <summary>
        /// These indexes must match the ones loaded elsewhere: Main loads 0, and
        /// GameController.OnLoadLevelAditive loads 1, then adds 2 for missions 1–15 or 3 above
        /// that.
        /// </summary>
        public static void Register()
        {
            Host.RegisterScene(0, "MainMenu", BuildMainMenu);
            Host.RegisterScene(1, "GamePlay", BuildGamePlay);
            // Map scenes hold only an empty object named for their mission range.
            Host.RegisterScene(2, "Map1", () => Make("Map 1-15"));
            Host.RegisterScene(3, "Map2", () => Make("Map 16-30"));
        }

        static void BuildMainMenu()
        {
            AdsManager ads = Make("AdsManager").AddComponent<AdsManager>();
            ads.admobAppId = "admob-app";
            ads.admobBannerId = "admob-banner";
            ads.admobInterstitialId = "admob-interstitial";
            ads.admobRewardBasedVideoAdId = "admob-rewarded";
            ads.UnityAdsIDs = "unity-ads-game";
            ads.AppID = "chartboost-app";
            ads.AppSignature = "chartboost-signature";
            ads.base64Key = "billing-key";
            // This is the shared array itself, so the store cards' sku strings taken from Skus[i +
            // 1] are entries of the same array the ads manager holds.
            ads.skus = Skus;
            ads.DialogBox = BuildDialogBox();
            // The panel is built in the scene and given its text, then passed to Host.MakePrefab;
            // ads.Loading holds whatever that call returns.
            GameObject loading = Make("LoadingPanel");
            MakeText("LoadingText", loading, "Loading...");
            ads.Loading = Host.MakePrefab(loading);

            BuildSoundController();

            GameObject canvas = Make("MainMenu");
            MainMenuController menu = canvas.AddComponent<MainMenuController>();
            GameObject fader = Make("Fader", canvas);
            // The fader's Image starts clear, while its fadeColor field is set to black by
            // reflection.
            fader.AddComponent<Image>().color = Color.clear;
            Set(fader.AddComponent<Generic.ScreenFader>(), "fadeColor", Color.black);
            menu.cashText = MakeText("Cash", canvas);
            menu.goldText = MakeText("Gold", canvas);
            menu.screens = new List<GameObject>();
            // Only index 1, the main screen, starts active; the other nine are made inactive.
            for (int i = 0; i < Screens.Length; i++)
            {
                menu.screens.Add(Make(Screens[i], canvas, i == 1));
            }
            // All three sliders go under screens[6], the settings screen.
            menu.soundSlider = Make("SoundSlider", menu.screens[6]).AddComponent<Slider>();
            menu.musicSlider = Make("MusicSlider", menu.screens[6]).AddComponent<Slider>();
            menu.sensitivitySlider = Make("SensitivitySlider", menu.screens[6]).AddComponent<Slider>();
            // The loading screen gets the Loading component, whose Level method loads a scene by
            // build index.
            menu.screens[4].AddComponent<FPSWeapons.Loading>();

            // Both helpers index into menu.screens, so they must run after the loop has filled all
            // ten entries.
            BuildMissions(canvas, menu.screens);
            BuildStore(canvas, menu.screens[3]);
        }

        static DialogBox BuildDialogBox()
        {
            GameObject box = Make("DialogBox");
            DialogBox dialog = box.AddComponent<DialogBox>();
            dialog.headingText = MakeText("Heading", box);
            dialog.instructionText = MakeText("Instruction", box);
            dialog.positiveButtonText = MakeText("Yes", box);
            // The No object is kept as well as its Text, so DialogBox can show it for two-button
            // pop-ups and hide it otherwise.
            dialog.negativeButton = Make("No", box);
            dialog.negativeButtonText = dialog.negativeButton.AddComponent<Text>();
            dialog.image = MakeImage("Picture", box);
            Host.MakePrefab(box);
            return dialog;
        }

        static void BuildSoundController()
        {
            SoundController sound = Make("SoundController").AddComponent<SoundController>();
            sound.sounds = new List<SoundController.Sound>();
            // Adds one entry per SoundType, each with a clip named for its type, such as
            // ClickClip. SoundController then finds a clip for every type it is asked to play.
            foreach (SoundController.SoundType type in Enum.GetValues(typeof(SoundController.SoundType)))
            {
                sound.sounds.Add(new SoundController.Sound { type = type, clip = new AudioClip { name = type + "Clip" } });
            }
        }

        static void BuildMissions(GameObject canvas, List<GameObject> screens)
        {
            // screens[2] is the mode screen. The mission grids are screens[7] for missions 1–15
            // and screens[8] for 16–30.
            MissionSelection selection = screens[2].AddComponent<MissionSelection>();
            GameObject chooser = Make("ModeChooser", screens[2]);
            Set(selection, "missionMode", chooser);
            Set(selection, "missionOneText", MakeText("Missions1Progress", chooser));
            Set(selection, "missionTwoText", MakeText("Missions2Progress", chooser));
            Set(selection, "missionOneObj", screens[7]);
            Set(selection, "missionTwoObj", screens[8]);

            // The pop-up starts inactive under the canvas, at world position (960, 540, 0).
            GameObject popUp = Make("MissionPopUp", canvas, false);
            popUp.transform.position = new Vector3(960, 540, 0);
            selection.popupHandler = popUp.AddComponent<PopupHandler>();
            selection.missionPopUp = new MissionSelection.MissionPopUp
            {
                PopUp = popUp,
                titleText = MakeText("PopUpTitle", popUp),
                cashText = MakeText("PopUpCash", popUp),
                goldText = MakeText("PopUpGold", popUp),
                timeText = MakeText("PopUpTime", popUp),
                bgImage = MakeImage("PopUpPicture", popUp),
                playButton = Make("PlayButton", popUp),
                speed = 2
            };

            selection.missions = new List<MissionDetail>();
            // Thirty missions, fifteen on each grid page.
            for (int no = 1; no <= 30; no++)
            {
                GameObject mission = Make("Mission" + no, screens[no <= 15 ? 7 : 8]);
                // Five columns 200 apart and three rows 200 apart going down, restarting on each
                // page. For mission 7, (6 % 5) * 200 = 200 and 6 % 15 / 5 = 1 row, giving (200,
                // -200). Mission 16 starts the second page at (0, 0).
                mission.transform.localPosition = new Vector3((no - 1) % 5 * 200, (no - 1) % 15 / 5 * -200, 0);
                MissionDetail detail = mission.AddComponent<MissionDetail>();
                detail.no = no;
                detail.bgSprite = new Sprite { name = "Mission" + no + "Sprite" };
                detail.iconImage = mission.AddComponent<Image>();
                detail.titleText = mission.AddComponent<Text>();
                detail.missionSelection = selection;
                selection.missions.Add(detail);
            }
        }

        static void BuildStore(GameObject canvas, GameObject store)
        {
            WeaponsStore shop = store.AddComponent<WeaponsStore>();
            // The store background sits beside the screens under the canvas and starts hidden.
            Set(shop, "storeBgObject", Make("StoreBackground", canvas, false));
            shop.mainPos = Make("MainPos", store).transform;
            shop.startPos = Make("StartPos", store).transform;
            // Start and end sit 600 left and right of the main position. They also serve as
            // MenuPlayer's previous and next weapon transforms.
            shop.startPos.localPosition = new Vector3(-600, 0, 0);
            shop.endPos = Make("EndPos", store).transform;
            shop.endPos.localPosition = new Vector3(600, 0, 0);
            shop.notEnoughPanel = Make("NotEnoughPanel", store, false);
            MakeText("NotEnoughText", shop.notEnoughPanel, "Not enough cash or gold");
            shop.buyButton = Make("BuyButton", store);
            GameObject inApp = Make("InAppButton", store);
            Set(shop, "inAppButton", inApp);
            Set(shop, "inAppPriceText", MakeText("InAppPrice", inApp));
            GameObject hints = Make("BuyHints", store, false);
            MakeText("BuyHintsText", hints, "Buy a weapon with cash or gold");
            Set(shop, "buyHintsPopup", hints);

            GameObject player = Make("MenuPlayer", store);
            player.AddComponent<Animator>();
            MenuPlayer menuPlayer = player.AddComponent<MenuPlayer>();
            GameObject models = Make("WeaponModels", player);
            models.AddComponent<DragHandler>().rotateObject = models;
            // MenuPlayer's entry type is non-public, so it is looked up by name and the list is
            // built as a List of that exact type to fit the weapons field. If no nested type has
            // this name, entryType is null and MakeGenericType throws.
            Type entryType = typeof(MenuPlayer).GetNestedType("Weapons", BindingFlags.NonPublic);
            IList entries = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(entryType));
            Set(menuPlayer, "weapons", entries);
            Set(menuPlayer, "nextWeaponTransform", shop.endPos);
            Set(menuPlayer, "prevWeaponTransform", shop.startPos);
            shop.menuPlayer = menuPlayer;

            shop.weapons = new List<WeaponDetail>();
            // Covers the weapon values SMG through Blaster (0–10) in enum order, so shop.weapons
            // and the MenuPlayer entries line up by InventoryType value.
            for (InventoryType type = InventoryType.SMG; type <= InventoryType.Blaster; type++)
            {
                int i = (int)type;
                GameObject card = Make("Card" + type, store, false);
                WeaponDetail detail = card.AddComponent<WeaponDetail>();
                Set(detail, "type", type);
                // The + 1 skips index 0, the ad-removal product.
                Set(detail, "sku", Skus[i + 1]);
                // Prices grow with the enum value. SMG costs 0 cash and 0 gold and is the default
                // weapon; Sniper (3) costs 150 cash or 6 gold; Blaster (10) costs 500 or 20.
                detail.price = i * 50;
                detail.goldPrice = i * 2;
                detail.isDefault = type == InventoryType.SMG;
                Set(detail, "nameText", MakeText(type + "Name", card));
                Set(detail, "priceText", MakeText(type + "Price", card));
                // Worked example for AMRifle (i = 2): damage (s = 0) is 14 % 10 * 10 = 40, and
                // fireRate (s = 1) is 27 % 10 * 10 = 70. SMG's damage is 0 * 10 = 0.
                for (int s = 0; s < Stats.Length; s++)
                {
                    // Spread of stats from 0 to 90; a stat of 0 hides its row.
                    Set(detail, Stats[s], (i * 7 + s * 13) % 10 * 10);
                    // Each stat gets a row holding a bar, and the bar's image becomes the field
                    // named for the stat plus Filler.
                    GameObject bar = Make("Bar", Make(type + " " + Stats[s] + "Row", card));
                    Set(detail, Stats[s] + "Filler", MakeImage(type + " " + Stats[s], bar));
                }
                shop.weapons.Add(detail);

                // Passing true allows a non-public constructor. Set writes into the boxed entry
                // before it is added, so the list receives the filled values even if the entry
                // type is a struct.
                object entry = Activator.CreateInstance(entryType, true);
                Set(entry, "name", type.ToString());
                Set(entry, "Type", type);
                // Each weapon model starts inactive under WeaponModels, which its DragHandler
                // rotates as a whole.
                Set(entry, "StoreObject", Make("Model" + type, models, false));
                entries.Add(entry);
            }
        }

        static void BuildGamePlay()
        {
            BuildSoundController();
            GameController game = Make("GameController").AddComponent<GameController>();
            UIController ui = Make("UI").AddComponent<UIController>();
            ui.icons = new List<GameObject>();
            ui.weapons = new List<GameObject>();
            // Enum.GetValues returns values in ascending order, so icons[(int)type] is the icon
            // just added. Every type gets an icon, but only weapons up to Blaster get a gun
            // object, which keeps weapons indexed by value too.
            foreach (InventoryType type in Enum.GetValues(typeof(InventoryType)))
            {
                ui.icons.Add(MakeImage("Icon" + type, ui.gameObject).gameObject);
                ui.icons[(int)type].SetActive(false);
                if (type <= InventoryType.Blaster)
                    ui.weapons.Add(Make("Gun" + type, ui.gameObject, false));
            }
            game.uiController = ui;
            game.playerController = Make("Player").AddComponent<PlayerController>();
            MissionHandler mission = Make("Mission").AddComponent<MissionHandler>();
            // Objectives run in this order: MissionHandler starts on PickHealth and completes
            // after PickWeapon.
            mission.objectives = new List<MissionHandler.MissionType> { MissionHandler.MissionType.PickHealth,
                MissionHandler.MissionType.PickShield, MissionHandler.MissionType.PickWeapon };
            game.currentMissionHandler = mission;

            GameObject ground = Make("Ground");
            ground.layer = GroundLayer;
            // A flat collider, 1000 by 1000, on the ground layer.
            ground.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);

            // The commando is built inactive and is used only as the source for the pool's prefab.
            GameObject commando = Make("Commando", null, false);
            commando.AddComponent<NavMeshAgent>();
            commando.AddComponent<Animator>();
            // Its hit mask is 1 << 8 = 256, the ground layer only. Its AI, motor and health are
            // components on the same object.
            commando.AddComponent<SpecialEnemy>().metaData = new SpecialEnemy.MetaData
            {
                hitMask = 1 << GroundLayer,
                fallingSpeed = 10,
                ultimationAI = commando.AddComponent<UltimateAI>(),
                ultimateMotor = commando.AddComponent<UltimateMotor>(),
                health = commando.AddComponent<CharacterHealth>()
            };
            PoolingManager pool = Make("Pool").AddComponent<PoolingManager>();
            // Two copies of the commando; SpecialEnemy is the only pool type.
            pool.pools = new List<PoolingManager.Pool> { new PoolingManager.Pool { type = PoolObjectType.SpecialEnemy, prefab = Host.MakePrefab(commando), size = 2 } };

            BuildInventory(game);
            BuildPickUp();

            // The failure screen starts hidden, and its message text is set by reflection.
            GameObject failed = Make("GameFailed", null, false);
            GameFailed gameFailed = failed.AddComponent<GameFailed>();
            Set(gameFailed, "msgText", MakeText("FailedMessage", failed));

            // The bomb stays in the scene; what Host.MakePrefab returns for it becomes the
            // bomber's bomb prefab.
            GameObject bomb = Make("Bomb");
            bomb.AddComponent<Rigidbody>();
            // The helicopter carries soldiers and gets no bomb. It flies from 150 behind the
            // origin at height 30, down to the target at height 15, and on to 100 ahead. The
            // bomber crosses from x = -200 to x = 200 at height 60 over the origin, at speed 50.
            BuildAircraft("Helicopter", AircraftWeapons.Soldiers, 40, new Vector3(0, 30, -150), new Vector3(0, 15, 0), new Vector3(0, 30, 100), null);
            BuildAircraft("Bomber", AircraftWeapons.BOMBER, 50, new Vector3(-200, 60, 0), Vector3.zero, new Vector3(200, 60, 0), Host.MakePrefab(bomb));
        }

        static void BuildInventory(GameController game)
        {
            // Closed while playing: hidden at its closed position with zero scale, until PlayAnimation opens it.
            GameObject panel = Make("Inventory", null, false);
            InventorySystem inventory = panel.AddComponent<InventorySystem>();
            // Gray marks locked slots and white marks unlocked ones.
            Set(inventory, "lockColor", Color.gray);
            Set(inventory, "unlockColor", Color.white);
            // The closed and open markers are top-level objects, so moving or scaling the panel
            // leaves them where they are.
            inventory.ivAnimation = new InventorySystem.InventoryAnimation { Obj = panel, startPos = Make("InventoryClosed").transform, endPos = Make("InventoryOpen").transform };
            inventory.ivAnimation.startPos.position = new Vector3(1800, 100, 0);
            inventory.ivAnimation.endPos.position = new Vector3(960, 540, 0);
            panel.transform.position = inventory.ivAnimation.startPos.position;
            panel.transform.localScale = Vector3.zero;
            inventory.items = new List<InventoryItem>();
            // One slot per InventoryType in ascending value, labelled with the type name, so
            // indexes in items match the enum values.
            foreach (InventoryType type in Enum.GetValues(typeof(InventoryType)))
            {
                GameObject slot = Make("Item" + type, panel);
                InventoryItem item = slot.AddComponent<InventoryItem>();
                Set(item, "ParentHighliter", slot.AddComponent<Image>());
                item.itemDetail = new InventoryItem.Detail { type = type, titleText = MakeText(type + "Label", slot, type.ToString()) };
                inventory.items.Add(item);
            }
            game.inventory = inventory;
        }

        static void BuildPickUp()
        {
            // The pickup template starts inactive and carries both a box and a capsule collider.
            GameObject pickUp = Make("PickUp", null, false);
            pickUp.AddComponent<BoxCollider>();
            pickUp.AddComponent<CapsuleCollider>();
            ExtraPickUp extra = pickUp.AddComponent<ExtraPickUp>();
            extra.pickups = new List<ExtraPickUp.PickUp>();
            foreach (InventoryType type in Enum.GetValues(typeof(InventoryType)))
            {
                ExtraPickUp.PickUp item = new ExtraPickUp.PickUp { type = type, pickupObject = Make(type + "PickUp", pickUp, false) };
                // Health gives 20, Shield 10, Ammo 5 and each weapon 1.
                item.ammount = type == InventoryType.Health ? 20 : type == InventoryType.Shield ? 10 : type == InventoryType.Ammo ? 5 : 1;
                Set(item, "name", type.ToString());
                extra.pickups.Add(item);
            }
        }

        /// <summary>
        /// Each aircraft gets start, attack and end transforms placed in the world, a rotor with a
        /// rotation of 720 on Y, and a rope and bomb bay under its own object.
        /// </summary>
        static void BuildAircraft(string name, AircraftWeapons weapon, float speed, Vector3 start, Vector3 target, Vector3 end, GameObject bomb)
        {
            GameObject go = Make(name);
            AircraftController aircraft = go.AddComponent<AircraftController>();
            aircraft.metaData = new CurrentAirCraft { weapon = weapon, Speed = speed, maxSoldier = 3,
                startAirbase = Make(name + "Start").transform, attackTransform = Make(name + "Target").transform, endAirbase = Make(name + "End").transform };
            aircraft.metaData.startAirbase.position = start;
            aircraft.metaData.attackTransform.position = target;
            aircraft.metaData.endAirbase.position = end;
            aircraft.wing = new List<AircraftController.Wings> { new AircraftController.Wings { wingTransform = Make(name + "Rotor", go).transform, rotation = new Vector3(0, 720, 0) } };
            aircraft.commandoRope = Make(name + "Rope", go).transform;
            // The rope starts with zero scale on Y.
            aircraft.commandoRope.localScale = new Vector3(1, 0, 1);
            aircraft.bombDropPoint = Make(name + "BombBay", go).transform;
            // Mask 256 selects only the ground layer, with a hit distance of 20.
            aircraft.hitMask = 1 << GroundLayer;
            aircraft.hitDistance = 20;
            aircraft.waitTime = 1;
            // The helicopter passes null here, so its bombPrefab is null.
            Set(aircraft, "bombPrefab", bomb);
        }

        /// <summary>
        /// worldPositionStays is false, so a new child sits at its parent's origin. The active
        /// state is set last, after parenting.
        /// </summary>
        static GameObject Make(string name, GameObject parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
            return go;
        }

        static Text MakeText(string name, GameObject parent, string text = "")
        {
            Text label = Make(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        static Image MakeImage(string name, GameObject parent)
        {
            return Make(name, parent).AddComponent<Image>();
        }

        /// <summary>
        /// Looks up the field on the target's runtime type, public or not; private fields declared
        /// in a base class are not found. An unknown name makes GetField return null, so the call
        /// throws NullReferenceException, and a value of the wrong type makes SetValue throw.
        /// </summary>
        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
