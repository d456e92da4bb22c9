/*
 * A serializable weapon group that displays as its name; name is tagged FieldAtrStart and tmp is
 * tagged FieldAtrEnd.
 */
using System;
using UnityEngine;

[System.Serializable]
public class WeaponGroup
{
    [FieldAtrStart]
    public string name;//0ヘッダー
    public WeaponGroupE Group;//グループ
    internal  int cycle;
    public KeyCode keyCode;
    [FieldAtrEnd]
    protected int tmp;//これは識別しない 0
    public int maxCount = int.MaxValue;//先頭指定
    public override string ToString()
    {
        return name;
    }
}
