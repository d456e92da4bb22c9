/*
 * A medkit type that Cast refers to, with an UpdateEffect method.
 */
using System;

public class Medkit
{
    public void UpdateEffect()
    {
        throw new NotImplementedException();
    }
}
