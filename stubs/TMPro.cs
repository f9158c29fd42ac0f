// Stand-in for the TextMesh Pro UI package (TMPro): the text and dropdown members the game's scripts use.
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text;
    }

    public class TMP_Dropdown : Behaviour
    {
        public List<string> options = new List<string>();
        public int value;
        /// <summary>The choice the dropdown shows, as RefreshShownValue left it.</summary>
        public string captionText;

        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> options) => this.options.AddRange(options);
        public void RefreshShownValue() => captionText = value < options.Count ? options[value] : "";
    }
}
