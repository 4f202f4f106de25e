using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using UnityEngine.UI;

/// <summary>
/// Loads localized tip strings from an XML spreadsheet export into a static table shared by every
/// instance.
/// </summary>
public class GameTIshi: MonoBehaviour {


	public static GameTIshi instance;
	public static Dictionary<string ,Dictionary<string ,string>> langhuageDire=new Dictionary<string, Dictionary<string, string>>();
    
	void Start()
	{
		instance=this;
		// The table is static and outlives scene reloads, so the XML is parsed only once.
		if(langhuageDire.Count==0){
			newRead();
		}
	}

	public static string getInfo(int gameID )
	{
		string countryName=string.Empty;
		if (Application.systemLanguage == SystemLanguage.ChineseSimplified 
			|| Application.systemLanguage == SystemLanguage.Chinese 
			|| Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			countryName="中国";
		} else if (Application.systemLanguage == SystemLanguage.Japanese) {
			countryName="日本";
		}else{
			countryName="USA";
		}
		// Lookup is table[gameID][country]; a missing key on either level returns an empty string
		// instead of throwing.
		if (langhuageDire.ContainsKey (""+gameID) == false) {
			print ("当前EXCEl里没有该游戏提示，请添加GameID--"+gameID);
			return string.Empty;
		}
		if (langhuageDire [""+gameID].ContainsKey (countryName) == false) {
			print("当前EXCEl里没有该国家提示，请添加Contury--"+countryName);
			return string.Empty;
		}
		return langhuageDire [""+gameID] [countryName];
	}

	void newRead()
	{
		//为XmlDocument设置被解析的xml文档。
		XmlDocument doc = new XmlDocument(); 
		TextAsset xmldata=Resources.Load("Data/GameTip") as TextAsset;
		doc.LoadXml(xmldata.text);


		XmlNodeList children=null;
		XmlNode root=doc.LastChild;       //select root

		//检索表
		foreach (XmlNode table in root.ChildNodes)
		{
			//此时避免其中含有记录隐藏行列信息的表，对于shet1工作表而言
			if (table.Attributes.Count > 0 && table.Attributes[0].Value == "Sheet1")

				children = table.FirstChild.ChildNodes;
		}

		
		if (children != null)
		{
			int rowCount = 0;
			foreach (XmlNode row in children)
			{
				if (row.Name == "Row")
				{
					rowCount++;
					// The first Row is the header line and is skipped.
					if (rowCount == 1)
						continue;
					if (row.ChildNodes[0] != null && row.ChildNodes[0].ChildNodes[0] != null)
					{
						// Each row holds three columns: country, id, text (the sheet's order, as
						// otherInfo reads it); the outer key here is the id and the inner key the
						// country, as getInfo looks them up.
						Dictionary<string ,string> taleline=new Dictionary<string,string>();
						string gameId =row.ChildNodes[0].ChildNodes[0].InnerText;
						string contry =row.ChildNodes[1]?.ChildNodes[0]?.InnerText ?? string.Empty;
						string infoName =row.ChildNodes[2]?.ChildNodes[0]?.InnerText ?? string.Empty;
						
						taleline.Add(gameId,infoName);
						// The first row with an empty first cell ends parsing; later rows are never read.
						if(gameId == string.Empty){
							break;
						}
						if(langhuageDire.ContainsKey(contry)==false){
							langhuageDire.Add(contry,taleline);
							continue;
						}
						if(langhuageDire[contry].ContainsKey(gameId)==false){
							langhuageDire[contry].Add(gameId,infoName);
							continue;
						}
						// A repeated country and id pair overwrites the earlier text, so the last
						// row wins.
						langhuageDire[contry][gameId]=infoName;
					}
				}
			}
		}
	}
}
