using UnityEngine;

namespace LanroTra.Utility.Extentions
{
    public static class RectTransformExtensions
    {
        public static Rect RectTransformToScreenSpace(this RectTransform transform, Camera cam, bool cutDecimals = false)
        {
             // The size includes the scale of all parents through lossyScale.
             Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
             // The position is the rect's minimum corner: the pivot's world position less the
             // pivot's share of the size.
             Vector2 position = (Vector2)transform.position - Vector2.Scale(size, transform.pivot);
             
             if (cutDecimals)
             {
                 // The int cast truncates toward zero, so -1.7 becomes -1.
                 position.x = (int)position.x;
                 position.y = (int)position.y;
             }

             return new Rect(position , size);
         }
    }
}
