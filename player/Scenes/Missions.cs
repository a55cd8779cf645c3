// The game's missions, as the MissionFullList of the persistent objects holds them: 9 areas of 15 missions
// (ids 1-135). Each area repeats the same 15 missions; MissionMapSettings scales their goals by area.
using UnityEngine;
using static Player.SceneKit;

namespace Player
{
    public static class Missions
    {
        /// <summary>The 15 missions of an area: what each asks for, and its three goals (one a star).</summary>
        static readonly (MissionType type, MissionType_Secondary secondary, int[] goals)[] s_Area =
        {
            (MissionType.Kill, MissionType_Secondary.Mooks, new[] { 5, 10, 15 }),
            (MissionType.Collect, MissionType_Secondary.Default, new[] { 20, 40, 60 }),
            (MissionType.Distance, MissionType_Secondary.Default, new[] { 300, 600, 1000 }),
            (MissionType.Jump, MissionType_Secondary.Default, new[] { 5, 10, 20 }),
            (MissionType.Slide, MissionType_Secondary.Default, new[] { 5, 10, 20 }),
            (MissionType.Score, MissionType_Secondary.Default, new[] { 2000, 5000, 10000 }),
            (MissionType.Multiplier, MissionType_Secondary.Default, new[] { 3, 5, 8 }),
            (MissionType.Sakura, MissionType_Secondary.Default, new[] { 1, 3, 5 }),
            (MissionType.Kill, MissionType_Secondary.Berserker, new[] { 2, 4, 6 }),
            (MissionType.EvadeEnemies, MissionType_Secondary.Default, new[] { 5, 10, 15 }),
            (MissionType.SurviveTime, MissionType_Secondary.Default, new[] { 30, 60, 90 }),
            (MissionType.PowerUp, MissionType_Secondary.Default, new[] { 1, 2, 3 }),
            (MissionType.SwipeKill, MissionType_Secondary.Default, new[] { 3, 6, 10 }),
            (MissionType.Shuriken, MissionType_Secondary.Default, new[] { 2, 4, 6 }),
            (MissionType.Boss, MissionType_Secondary.Default, new[] { 1, 2, 3 }),
        };

        public const int Count = 135;

        /// <summary>The missions, as children of the list's object; stars needed are derived from the id (starsNeeded 0).</summary>
        public static MissionMapSettings[] Build(Transform parent)
        {
            var missions = new MissionMapSettings[Count];
            for (int id = 1; id <= Count; id++)
            {
                var entry = s_Area[(id - 1) % s_Area.Length];
                GameObject go = Obj("Mission " + id, parent);
                MissionMapDetails details = Add<MissionMapDetails>(go);
                details.missionType = entry.type;
                details.missionTypeSecondary = entry.secondary;
                details.missionGoal = entry.goals;
                MissionMapSettings settings = Add<MissionMapSettings>(go);
                settings.missionId = id;
                settings.missionMapDetails = details;
                settings.starsNeeded = 0;
                missions[id - 1] = settings;
            }
            return missions;
        }
    }
}
