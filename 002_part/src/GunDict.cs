using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Values returns a new List copy of the guns on each read.
/// </summary>
public class GunDict : Dictionary<int, GunBase>
{
    public new List<GunBase> Values => base.Values.ToList();
}
