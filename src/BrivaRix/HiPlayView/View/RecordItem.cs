using BrivaRix.HiPlay.WordBound;
using UnityEngine;
using UnityEngine.UI;

namespace BrivaRix.HiPlayView.View
{
    /// <summary>
    /// One tile of a record row: the letter of a past guess.
    /// </summary>
    public class RecordItem : MonoBehaviour
    {
        [SerializeField] private RectTransform rect;
        [SerializeField] private Text txt;

        public void Init(WordBoundPlayViewController viewCtrl)
        {
            var scale = WordBoundPlayViewController.GetScale();
            rect.localScale = new Vector3(scale, scale, scale);
            var data = BoundResourcesManager.GetTextData(TextContentType.ShowGrid);
            txt.font = data.TextFont;
            txt.fontSize = data.FontSize;
            txt.alignment = data.TextAnchor;
            txt.fontStyle = data.FontStyle;
            txt.color = data.FontColor;
        }

        public void SetPosition(Vector3 pos, bool isLastLine)
        {
            rect.anchoredPosition3D = pos;
        }

        public void SetRelativePosition(Transform parent, Vector3 pos)
        {
            rect.SetParent(parent);
            rect.anchoredPosition3D = pos;
        }

        public void RefreshData(GameGridShowData data)
        {
            txt.text = data == null || data.GameCharData == null ? "" : data.GameCharData.Letter.ToString();
        }

        public void MyDestroy()
        {
            BoundResourcesManager.PutObj(gameObject);
        }
    }
}
