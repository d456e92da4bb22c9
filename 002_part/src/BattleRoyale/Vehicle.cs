using System;
using System.Collections.Generic;

namespace BattleRoyale
{
    public class Vehicle : bsNetwork
    {
        public bool cantDamage;
        public bool takeControl;
        public List<Player> pls;
        public void OnEnter(Player pl)
    {
        throw new NotImplementedException();
    }
        public void OnExit(Player pl)
    {
        throw new NotImplementedException();
    }
    }
}
