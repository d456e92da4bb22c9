/*
 * Downloads a WAD file from the site's wad folder, then builds a BSP model from the assigned text
 * asset's bytes. It passes the model, the settings and the WAD stream to a vis generator that
 * fills the child bs_mesh. Start waits on LoadWad, which runs the callback only after the
 * download.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Photon;
using bsp;
using TimeTypes = System.DateTime;
using DeltaTimer = System.Diagnostics.Stopwatch;


public class BspTest : bs
{
public TextAsset bAsset;
    public Settings st;

    public IEnumerator Start()
    {
        yield return LoadWad("ttn01.wad", (stream) =>
        {
            var bsp = new BSPModel(bAsset.bytes);



            var visGenerator = new bsp.BspGenerateMapVis(this.transform, bsp, st, stream);

            visGenerator.Generate(this.GetComponentInChildren<bs_mesh>());
        });
    }

    void Update()
    {
        // Pressing Space clears every scene lightmap by assigning an empty array.
        if (Input.GetKeyDown(KeyCode.Space))
            LightmapSettings.lightmaps = new LightmapData[0];
    }




    IEnumerator LoadWad(string fileName, System.Action<MemoryStream> Action1)
    {
        Web www = new Web(Base.mainSite + "wad/" + fileName, null);
        yield return www;

        // A download error throws here, so the callback never runs and no vis is generated.
        if (!string.IsNullOrEmpty(www.w.error)) throw new Exception(www.w.error);

        Action1(new MemoryStream(www.w.bytes));
    }
}
