// Stand-in for Photon PUN (classic) and its server.
using System;
using UnityEngine;

public class PhotonStream
{
    public void Serialize(ref short value)
    {
        throw new NotImplementedException();
    }
    public void Serialize(ref Vector2 obj)
    {
        throw new NotImplementedException();
    }
    public void Serialize(ref Vector3 obj)
    {
        throw new NotImplementedException();
    }
    public bool isReading => throw new NotImplementedException();
}
