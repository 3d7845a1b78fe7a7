/*
 * At Start, opens an XmlTextReader on a fixed web address and walks the response on the main
 * thread, writing element names and text to the GUIText named GT_Notice. ConsoleMessage replaces
 * that text on every call, so only the last message stays on screen.
 */
using UnityEngine;
using System;
using System.Xml;

public class XmlReader : MonoBehaviour
{
	private GUIText guiConsole;

	void Start ()
	{
		guiConsole = GameObject.Find("GT_Notice").guiText;
		XmlTextReader reader = new XmlTextReader("http://kr.open.gugi.yahoo.com/service/rgc.php?appid=YOUR_APP_ID&latitude=37.4997677193116&longitude=127.0294189453125&output=xml");
		reader.XmlResolver = null;
		
		guiConsole.text = "START";
		while(reader.IsStartElement() || reader.Read())
		{
			if(reader.IsStartElement())
			{
				if(reader.IsEmptyElement)
				{		
					ConsoleMessage(String.Format("<{0}/>", reader.Name));
					reader.Read();
				}
				else
				{		
					ConsoleMessage(String.Format("<{0}> ", reader.Name));	
					reader.Read();
					if(reader.IsStartElement() && !reader.IsEmptyElement)
					{
						ConsoleMessage(String.Format("\r\n<{0}>", reader.Name));
					}
					ConsoleMessage(reader.ReadString());
					
				}
			}	
		}
		reader.Close();
	}

	void ConsoleMessage(string msg)
	{
		guiConsole.text = msg;
	}
}
