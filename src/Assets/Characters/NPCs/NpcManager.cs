/*
 * Logs a startup message from OnStart and keeps no state.
 */
using UnityEngine;

namespace Assets.Characters.NPCs
{
    class NpcManager
    {


        void OnStart()
        {
            Debug.Log("Npc Manager Starting");
        }
    }
}
