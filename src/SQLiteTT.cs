using UnityEngine;

namespace SQLiter
{
	/// <summary>
	/// ad_SQL.GetInstance() 挂在 "SQL" 物体上的组件；存档在 SQLManager。
	/// </summary>
	public class SQLiteTT : MonoBehaviour
	{
	}
}
