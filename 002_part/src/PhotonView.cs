/*
 * Declares a static generic accessor G on the partial PhotonView type.
 */
using System;

public partial class PhotonView
{
    public static T G<T>()
    {
        throw new NotImplementedException();
    }
}
