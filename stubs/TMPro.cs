// Stand-in for TextMesh Pro (TMPro): text components that hold their text and colour like UnityEngine.UI.Text.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Text : Graphic
	{
		string m_text = "";
		public string text { get => m_text; set { value ??= ""; if (m_text != value) Runtime.Changed(); m_text = value; } }
	}

	public class TextMeshProUGUI : TMP_Text { }
}
