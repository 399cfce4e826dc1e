/*
 * Holds the player move points and enemy spawn points Game fills per level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ixvavo.MobileTPS
{
    [System.Serializable]
    public class MapData
    {
        public List<Transform> red_move_pos;
        public List<Transform> enemy_spawn_point;
        
    }
}
