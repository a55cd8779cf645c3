// "Area 1" ... "Area 9" (build indexes 8 to 16), the area scenes that the run loads additively
// (AdditiveLoadSystem.GetAreaWithChapter): a PivotTileSets whose tiles (straight ones and turns, mirrored at random into right turns) carry
// the pivots of the route, looping (a loop start) until the area is ended, and the area's ambience. Blank art.
using System.Linq;
using UnityEngine;
using static Player.SceneKit;

namespace Player
{
    public static class AreaScene
    {
        public static void Build(int area)
        {
            GameObject root = Obj("Area " + area);
            PivotTileSets set = Add<PivotTileSets>(root);
            set.sceneId = area - 1;
            set.tileName = MissionWindow.GetAreaName(area - 1);
            set.mapSectionLoopStart = Add<MapSectionLoopStart>(root);
            set.tileAmbience = Add<TileAmbience>(Obj("Ambience", root.transform));
            set.tileAmbience.ambienceMainCharacter = Add<AmbienceMainCharacter>(Obj("Ambience Hero", set.tileAmbience.transform));
            set.tileAmbience.ambiencePlayer = Add<AmbiencePlayer>(Obj("Ambience Model", set.tileAmbience.transform));
            set.tileAmbience.gameObject.SetActive(false);
            if (area == 1) RunScene.TutorialIntro(root.transform);
            // Tiles longer than half the spawners' distance (80), so that the two laid ahead of the hero reach most spawns.
            Vector3[] straight = Enumerable.Range(0, 7).Select(i => new Vector3(0, 0, i * 10)).ToArray();
            // A turn ends heading 90 degrees to the left, where the next tile goes on; TileCanvas mirrors half of them
            // (FlipX), which makes rotationY -90 and the turn a right one.
            Vector3[] turn = { new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(0, 0, 20), new Vector3(0, 0, 30), new Vector3(-3, 0, 37), new Vector3(-10, 0, 40), new Vector3(-20, 0, 40), new Vector3(-30, 0, 40) };
            var tiles = new (string name, float turn, Vector3[] pivots)[]
            {
                ("Straight 1", 0, straight), ("Straight 2", 0, straight), ("Turn 1", 90, turn), ("Straight 3", 0, straight), ("Turn 2", 90, turn), ("Straight 4", 0, straight), ("Straight 5", 0, straight),
            };
            set.gameTile = tiles.Select(t =>
            {
                TileLoop tile = Add<TileLoop>(Obj(t.name, root.transform));
                tile.rotationY = t.turn;
                tile.flipType = t.turn == 0 ? TileLoop.FlipType.NoFlip : TileLoop.FlipType.FlipX;
                tile.tilePivot = Add<PivotContainer>(Obj("Pivots", tile.transform));
                tile.tilePivot.pivots = t.pivots.Select((v, i) =>
                {
                    Transform pivot = Obj("OnrailPivot" + i.ToString("D3"), tile.tilePivot.transform).transform;
                    pivot.localPosition = v;
                    return pivot;
                }).ToList();
                return new GameTile { tile = tile, tileType = t.name == "Straight 1" ? GameTile.TileType.AlwaysFirst : GameTile.TileType.Default };
            }).ToArray();
        }
    }
}
