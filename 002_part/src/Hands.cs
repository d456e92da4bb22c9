/*
 * A component listing Renderers; GunBase shows or hides its object on selection.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hands : bs
{
    public List<Renderer> renderers = new List<Renderer>();
}
