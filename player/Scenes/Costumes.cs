// The heroes' costumes and the weapons, as prefabs with blank art: the title screen's preview and shops use them, and the run
// can dress its hero from the same lists (MainCharacterModel.costumes = Build(); weapons = the WeaponSets' objects).
using UnityEngine;
using static Player.SceneKit;

namespace Player
{
    public static class Costumes
    {
        /// <summary>The costumes by id (CharacterUseSystem prices them by id): their passive moves and active skill.</summary>
        static readonly (string name, string passive, BuffSkills skill)[] s_Costumes =
        {
            ("Ninja", "", BuffSkills.BulletTime), ("Kunoichi", "DoubleJump", BuffSkills.BackStep), ("Ronin", "SpinAttack", BuffSkills.RunStep),
            ("Monk", "DoubleSlide", BuffSkills.SlashAll), ("Shinobi", "DoubleRubies", BuffSkills.BulletTime),
        };

        /// <summary>The weapons by id: WeaponSet prefab, fighting stance, price in sakura.</summary>
        static readonly (string name, FightingStance stance, int price)[] s_Weapons =
        {
            ("Katana", FightingStance.Normal, 0), ("Twin Blades", FightingStance.DoubleWield, 30), ("Claws", FightingStance.Claw, 45),
            ("Spear", FightingStance.Spear, 60), ("Odachi", FightingStance.BigSword, 90),
        };

        public static string Name(int id) { return s_Costumes[id].name; }

        public static int Count { get { return s_Costumes.Length; } }

        /// <summary>The costume prefabs, by id: an animator, and the bones that scarf, weapons and shuriken hang on.</summary>
        public static PlayerCostume[] Build()
        {
            var costumes = new PlayerCostume[s_Costumes.Length];
            for (int id = 0; id < costumes.Length; id++)
            {
                GameObject prefab = Prefab(s_Costumes[id].name);
                PlayerCostume c = Add<PlayerCostume>(prefab);
                c.animator = Add<Animator>(prefab);
                c.characterUpperBody = Obj("Upper Body", prefab.transform).transform;
                c.leftHand = Obj("Left Hand", c.characterUpperBody).transform;
                c.rightHand = Obj("Right Hand", c.characterUpperBody).transform;
                c.scarfParent = Obj("Neck", c.characterUpperBody).transform;
                c.shurikenSpawn = Obj("Shuriken Spawn", c.characterUpperBody).transform;
                c.shadowObject = Obj("Shadow", prefab.transform).transform;
                c.modelObject = Add<SkinnedMeshRenderer>(Obj("Model", prefab.transform));
                c.activeSkill = s_Costumes[id].skill;
                if (s_Costumes[id].passive != "") typeof(PlayerCostume).GetField(s_Costumes[id].passive).SetValue(c, true);
                // Its stand-up hook is an event of the costume's title animation.
                Add<CharacterCostumeTitle>(prefab).animator = c.animator;
                costumes[id] = c;
            }
            return costumes;
        }

        /// <summary>The weapon prefabs, by id: a right-hand weapon (and a left one for two-handed stances).</summary>
        public static WeaponSet[] WeaponSets()
        {
            var sets = new WeaponSet[s_Weapons.Length];
            for (int id = 0; id < sets.Length; id++)
            {
                WeaponSet set = Add<WeaponSet>(Prefab(s_Weapons[id].name));
                set.fightingStance = s_Weapons[id].stance;
                set.weaponRight = Obj("Right " + s_Weapons[id].name, set.transform);
                if (set.fightingStance == FightingStance.DoubleWield || set.fightingStance == FightingStance.Claw)
                    set.weaponLeft = Obj("Left " + s_Weapons[id].name, set.transform);
                sets[id] = set;
            }
            return sets;
        }

        /// <summary>The WeaponLibrary's entries: names, ids and prices.</summary>
        public static WeaponInfo[] WeaponInfos()
        {
            var infos = new WeaponInfo[s_Weapons.Length];
            for (int id = 0; id < infos.Length; id++)
                infos[id] = new WeaponInfo { name = s_Weapons[id].name, id = id, price = s_Weapons[id].price, thumbnail = BlankSprite(s_Weapons[id].name) };
            return infos;
        }
    }
}
