/*
 * Every public method goes through Run, which opens a fresh connection to the save file, makes
 * sure both tables exist, runs one command with its arguments bound as $0, $1 and so on, and
 * closes the connection. Set writes state as insert-or-replace, so each key holds only its latest
 * value, and Get gives null for a key never written, which each getter turns into its own default.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Microsoft.Data.Sqlite;

/// <summary>
/// 存档：persistentDataPath/game.db。inventory 表一件道具一行（捡到的顺序），
/// state 表按 (kind, name, level, scene) 存一个文本值：
/// op 面板开关、guizi 柜子开关、over 完成标记（name 是序号）、canOpen 热点、put 已放置道具、canGet 放置槽。
/// 每次调用按当前的 persistentDataPath 打开。
/// </summary>
public class SQLManager
{
    private static SQLManager instance;

    public static SQLManager GetInstance()
    {
        if (instance == null)
        {
            instance = new SQLManager();
        }
        return instance;
    }

    /// <summary>
    /// Gives the first column of the first row from ExecuteScalar, or null when nothing comes back;
    /// with pooling off, disposing the connection closes it instead of returning it to a pool.
    /// </summary>
    private object Run(string sql, params object[] args)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        SqliteConnectionStringBuilder db = new SqliteConnectionStringBuilder();
        db.DataSource = Path.Combine(Application.persistentDataPath, "game.db");
        db.Pooling = false;
        using (SqliteConnection conn = new SqliteConnection(db.ToString()))
        {
            conn.Open();
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = "CREATE TABLE IF NOT EXISTS inventory (id INTEGER PRIMARY KEY, name TEXT);"
                + "CREATE TABLE IF NOT EXISTS state (kind TEXT, name TEXT, level INTEGER, scene INTEGER, value TEXT, PRIMARY KEY (kind, name, level, scene))";
            cmd.ExecuteNonQuery();
            cmd.CommandText = sql;
            for (int i = 0; i < args.Length; i++)
            {
                // Argument i binds to $i, so the SQL must number them in the order they are
                // passed.
                cmd.Parameters.AddWithValue("$" + i, args[i]);
            }
            return cmd.ExecuteScalar();
        }
    }

    private void Set(string kind, string name, int level, int scene, string value)
    {
        Run("INSERT OR REPLACE INTO state VALUES ($0, $1, $2, $3, $4)", kind, name, level, scene, value);
    }

    private string Get(string kind, string name, int level, int scene)
    {
        return Run("SELECT value FROM state WHERE kind = $0 AND name = $1 AND level = $2 AND scene = $3", kind, name, level, scene) as string;
    }

    /// <summary>
    /// group_concat over no rows gives a database null, not text, so it becomes an empty list;
    /// "a,b" becomes two entries.
    /// </summary>
    private ArrayList Split(object names)
    {
        ArrayList list = new ArrayList();
        if (names is string)
        {
            list.AddRange(((string)names).Split(','));
        }
        return list;
    }

    //背包：一件一个名字，同名捡几次就有几个
    public ArrayList GetInventory()
    {
        return Split(Run("SELECT group_concat(name, ',') FROM (SELECT name FROM inventory ORDER BY id)"));
    }

    public int GetItemCount(string name)
    {
        // SQLite returns count(*) as a 64-bit integer, hence unboxing to long first.
        return (int)(long)Run("SELECT count(*) FROM inventory WHERE name = $0", name);
    }

    //用掉最早捡到的一件，没有就返回false
    public bool UseItem(string name)
    {
        if (GetItemCount(name) == 0)
        {
            return false;
        }
        // Only the row with the smallest id of that name goes; with keys at ids 2, 5 and 9, id 2
        // is removed.
        Run("DELETE FROM inventory WHERE id = (SELECT min(id) FROM inventory WHERE name = $0)", name);
        return true;
    }

    //useTimes：调用处都是1，用一次就少一件
    public void AddItem(string name, int count, int useTimes)
    {
        // Each unit gets its own row, so a count of 0 or less adds nothing.
        for (int i = 0; i < count; i++)
        {
            Run("INSERT INTO inventory (name) VALUES ($0)", name);
        }
    }

    public void ChangeOPState(string key, int level, int scene, bool open)
    {
        Set("op", key, level, scene, open ? "1" : "0");
    }

    public bool GetOPState(string key, int level, int scene, bool defaultValue)
    {
        string value = Get("op", key, level, scene);
        // A stored "0" gives false even when defaultValue is true; only a missing row gives
        // defaultValue.
        return value == null ? defaultValue : value == "1";
    }

    public void ChangeGuiZiState(string name, int level, int scene, bool open)
    {
        Set("guizi", name, level, scene, open ? "1" : "0");
    }

    public int GetOverGuiZi(int level, int scene, int index)
    {
        string value = Get("over", index.ToString(), level, scene);
        return value == null ? 0 : int.Parse(value);
    }

    public void SaveOverGuiZi(int level, int scene, int index, int value)
    {
        Set("over", index.ToString(), level, scene, value.ToString());
    }

    //热点 btn_name：后一次记录为准
    public void addCanOpenName(string name, int scene, int level)
    {
        // Takes scene before level, unlike Set, and overwrites an earlier "0" for the same
        // hotspot.
        Set("canOpen", name, level, scene, "1");
    }

    public void addDontCanOpenName(string name, int scene, int level)
    {
        Set("canOpen", name, level, scene, "0");
    }

    //scenePanel_common 用：本房间可开 / 不可开的热点名
    public ArrayList GetCanOpenNames(int scene, int level, bool canOpen)
    {
        return Split(Run("SELECT group_concat(name, ',') FROM state WHERE kind = 'canOpen' AND level = $0 AND scene = $1 AND value = $2", level, scene, canOpen ? "1" : "0"));
    }

    public bool GetPutItemState(string item, int level, int scene)
    {
        return Get("put", item, level, scene) == "1";
    }

    public void ChangePutItemState(string item, int level, int scene, bool put)
    {
        Set("put", item, level, scene, put ? "1" : "0");
    }

    //每个槽一项，空槽是null，如"a,null,b"；没存过时是"null"
    public string GetPutItemState_canGet(string key, int level, int scene)
    {
        string value = Get("canGet", key, level, scene);
        return value == null ? "null" : value;
    }

    public void ChangePutItemState_canGet(string key, int level, int scene, string state)
    {
        Set("canGet", key, level, scene, state);
    }

    public void DeleAll()
    {
        // Empties both tables, wiping the save for every level.
        Run("DELETE FROM inventory; DELETE FROM state");
    }
}
