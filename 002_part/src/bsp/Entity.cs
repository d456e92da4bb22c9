using System;
using System.Collections.Generic;
using UnityEngine;

namespace bsp
{
    public class Entity
    {
        public string this[string key] { get { throw new NotImplementedException(); } }
        public Color PropertyColor(string key)
    {
        throw new NotImplementedException();
    }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
    {
        throw new NotImplementedException();
    }
        public int PropertyInteger(string key, int defaultValue = 0)
    {
        throw new NotImplementedException();
    }
        public Vector3 PropertyAngles(string key)
    {
        throw new NotImplementedException();
    }
        public Vector3 PropertyVector3(string key)
    {
        throw new NotImplementedException();
    }
    }
}
