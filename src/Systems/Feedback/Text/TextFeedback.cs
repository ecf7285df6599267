/*
 * Text popup: the text, spacing and colour set after spawning are copied into the TextMeshPro
 * component just before appearing, and reset to empty white text on each spawn.
 */
using TMPro;
using UnityEngine;

namespace LanroTra.Systems.Feedback.Text
{
  public class TextFeedback : BaseFeedback
  {
    [SerializeField] protected TextMeshProUGUI textMesh;
    
    public string Text { get; set; }

    public float CharacterSpacing { get; set; }

    public Color Color { get; set; }
    
    protected override void SetDefaults()
    {
      base.SetDefaults();

      Text = "";
      CharacterSpacing = 0;
      Color = Color.white;
    }
    
    
    protected override void OnPreAppear()
    {
      base.OnPreAppear();

      textMesh.text = Text;
      textMesh.characterSpacing = CharacterSpacing;
      textMesh.color = Color;
    }
        
    protected override void OnAppearingComplete()
    {
      // Before the base class makes it disappear, the content rect is resized to the text's
      // preferred width and height so its bounds fit the rendered string.
      var textWidth = textMesh.preferredWidth;
      var textHeight = textMesh.preferredHeight;
      var size = content.sizeDelta;
      size.x = textWidth;
      size.y = textHeight;
      content.sizeDelta = size;

      base.OnAppearingComplete();
    }
    
    public void SetText(string text)
    {
      Text = text;
    }
  }
}
