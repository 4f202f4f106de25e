/*
 * Keeps seven on/off flags as lines of "0" or "1" in MyData.txt under the persistent data path.
 * Start writes seven "0" lines if the file is missing and then loads it. GetInfo rereads the file
 * before it answers, while SetInfo rewrites the whole file from the cached list, so that list must
 * already be loaded.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class WRText : MonoBehaviour {

    ArrayList infoall;

    public GUISkin skin;

    public static WRText instance;

	// Use this for initialization
	void Start () {

        instance = this;
         FileInfo fileInfo = new FileInfo(Application.persistentDataPath + "//MyData.txt");
       if (!fileInfo.Exists)
       {
           // CreateFile appends when the file already exists, so these seven calls produce seven
           // lines.
           CreateFile(Application.persistentDataPath, "MyData.txt", "0");
           CreateFile(Application.persistentDataPath, "MyData.txt", "0");
           CreateFile(Application.persistentDataPath, "MyData.txt", "0");
           CreateFile(Application.persistentDataPath, "MyData.txt", "0");
           CreateFile(Application.persistentDataPath, "MyData.txt", "0");
           CreateFile(Application.persistentDataPath, "MyData.txt", "0");
           CreateFile(Application.persistentDataPath, "MyData.txt", "0");
       }

       infoall = LoadFile(Application.persistentDataPath, "MyData.txt");
    }

    public bool GetInfo(int index)
    {
        // The file is reloaded on each call. For example, GetInfo(3) is true only when the fourth
        // line is exactly "1"; an index past the last line throws.
        infoall = LoadFile(Application.persistentDataPath, "MyData.txt");
        if ((string)infoall[index] == "1")
        {
            return true;
        }
        else
        { 
            return false;
        }
    }

    public void SetInfo(int index)
    {
        // The file is deleted and rebuilt line by line, in order, because CreateFile can only
        // create or append.
        DeleteFile(Application.persistentDataPath, "MyData.txt");

        bool done2 = false;
        bool done3 = false;
        bool done4 = false;
        bool done5 = false;

        for (int i = 0; i < 7; i++)
        {
            if (i == 2)
            {
                if ((string)infoall[2] == "1")
                {
                    done2 = true;
                }
            }
            if (i == 3)
            {
                if ((string)infoall[3] == "1")
                {
                    done3 = true;
                }
            }
            if (i == 4)
            {
                if ((string)infoall[4] == "1")
                {
                    done4 = true;
                }
            }
            if (i == 5)
            {
                if ((string)infoall[5] == "1")
                {
                    done5 = true;
                }
            }

            // The chosen index is written as "1" and also stored in the cache, so a later SetInfo
            // keeps it.
            if (i == index)
            {
                CreateFile(Application.persistentDataPath, "MyData.txt", "1");

                infoall[i] = "1";
                continue;
            }
            if (i == 6)
            {
                if (done2 && done3 && done4 && done5)
                {
                    CreateFile(Application.persistentDataPath, "MyData.txt", "1");

                    continue;
                }
                else
                {
                    CreateFile(Application.persistentDataPath, "MyData.txt", "0");
                    continue;
                }
            }

            CreateFile(Application.persistentDataPath, "MyData.txt", (string)infoall[i]);
        }
    }

    void GetAllCJ()
    {
        // The loop runs from index 2 up to, but not including, Count - 2. With seven lines that is
        // 2, 3 and 4, and any "0" among them returns before SetInfo(5).
        for (int i = 2; i < infoall.Count - 2; i++)
        {
            if ((string)infoall[i] == "0")
                return;
        }
        instance.SetInfo(5);
    }

    void CreateFile(string path, string name, string info)
    {
        StreamWriter sw;
        FileInfo fileInfo = new FileInfo(path + "//" + name);
        if (!fileInfo.Exists)
        {
            sw = fileInfo.CreateText();
        }
        else
        {
            sw = fileInfo.AppendText();
        }
        sw.WriteLine(info);
        sw.Close();
        sw.Dispose();

    }

    ArrayList LoadFile(string path, string name)
    {
        StreamReader sr = null;
        try
        {
            sr = File.OpenText(path + "//" + name);
        }
        catch (Exception)
        {
            //path与name未找到文件则直接返回null
            return null;
        }
        string line;
        ArrayList arrlist = new ArrayList();
        while ((line = sr.ReadLine()) != null)
        {
            //向链表添加信息，每一个节点存储一行信息
            arrlist.Add(line);
        }
        //关闭流
        sr.Close();
        //销毁流
        sr.Dispose();
        //将链表返回
        return arrlist;
    }

    void DeleteFile(string path, string name)
    {
        File.Delete(path + "//" + name);
    }
}
