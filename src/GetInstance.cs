/*
 * Lazily creates one shared instance of T per type by adding it as a component to a new GameObject
 * named after T and kept across scene loads.
 */
using UnityEngine;
using System;

public class GetInstance<T>
    where T : class,new()
{
    private static T _instance = null;
    public static T Instance()
    {
        if (_instance == null)
        {
            //如果是脚本想一直运行 就用这个办法
            if (_instance == null)
            {
                GameObject GO = new GameObject();
                GO.name = typeof(T).Name;
                UnityEngine.Object.DontDestroyOnLoad(GO);
                _instance = GO.AddComponent(typeof(T)) as T;
            }
        }

        return _instance;
    }


}
