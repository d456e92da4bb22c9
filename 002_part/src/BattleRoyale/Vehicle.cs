/*
 * A network object listing the players inside it. OnEnter adds one entry and OnExit removes one,
 * so entering twice lists a player twice.
 */
using System.Collections.Generic;

namespace BattleRoyale
{
    public class Vehicle : bsNetwork
    {
        public bool cantDamage;
        public bool takeControl;
        public List<Player> pls = new List<Player>();
        public void OnEnter(Player pl)
        {
            pls.Add(pl);
        }
        public void OnExit(Player pl)
        {
            pls.Remove(pl);
        }
    }
}
