using UnityEngine;

public class TestInstance : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
    }

    /// <summary>
    /// Callable over the network through Photon; logs the first argument.
    /// </summary>
    [PunRPC]
    public void Test(int i,int[] asd)
    {
        Debug.Log("got " + i);

    }
}
