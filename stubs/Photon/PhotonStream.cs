// Stand-in for Photon PUN (classic) and its server.
using System.Collections.Generic;
using UnityEngine;

public class PhotonStream
{
    List<object> data;
    int next;
    public PhotonStream(bool write, object[] incomingData)
    {
        isWriting = write;
        data = new List<object>(incomingData ?? new object[0]);
    }
    public void SendNext(object obj) => data.Add(obj);
    /// <summary>
    /// Reads in write mode too, where Photon logs an error and returns null.
    /// </summary>
    public object ReceiveNext() => data[next++];
    public object[] ToArray() => data.ToArray();
    void Serialize<T>(ref T value)
    {
        if (isWriting) SendNext(value);
        else value = (T)ReceiveNext();
    }
    public void Serialize(ref short value) => Serialize<short>(ref value);
    public void Serialize(ref Vector2 obj) => Serialize<Vector2>(ref obj);
    public void Serialize(ref Vector3 obj) => Serialize<Vector3>(ref obj);
    public bool isWriting { get; }
    public bool isReading => !isWriting;
}
