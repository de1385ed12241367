/*
 * Chapter map panel. Refresh sets up the tiles, clears fog from segments that hold an unlocked
 * chapter and moves the marker to the last unlocked chapter. On enable, the layout is rebuilt
 * first, so the content can then be scrolled to centre that chapter.
 */
using UnityEngine;
using UnityEngine.UI;
public class GSPanelMap : MonoBehaviour 
{
	public Image[] imagesMapSegments;
	public GSMapChapterTile[] chapterTiles;
	public Image[] imagesMapFog;
	public Sprite spriteFogSegment;
	public Sprite spriteFogBeginning;
	public Transform currentStageMarker;

    public HorizontalLayoutGroup layoutGroup;
    public Transform contentTransform;

	void Start()
	{
        Refresh();
        // Toggling active runs OnEnable again after the first Refresh, so layout and scrolling use
        // tiles that are already set up.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

	void OnEnable()
	{
		Refresh();
        // Layout is forced before tile positions are read; otherwise they could still hold the
        // previous layout.
        Canvas.ForceUpdateCanvases();
        layoutGroup.CalculateLayoutInputHorizontal();
        layoutGroup.CalculateLayoutInputVertical();
        layoutGroup.SetLayoutHorizontal();
        layoutGroup.SetLayoutVertical();
        SetPositionToLastUnlockedChapter();
    }
    
    public void Refresh()
	{
		for (int i = 0; i < chapterTiles.Length; i++)
		{
			chapterTiles[i].Setup();
		}
		
		//calculate fog on map
		for (int i = 0; i < imagesMapSegments.Length; i++)
		{
			// A segment stays fogged unless a tile parented directly to it is unlocked.
			// imagesMapFog is indexed alongside the segments, so it needs at least as many
			// entries.
			imagesMapFog[i].gameObject.SetActive(true);
			imagesMapFog[i].overrideSprite = spriteFogSegment;
			for (int j = 0; j < chapterTiles.Length; j++)
			{
				if (chapterTiles[j].transform.parent == imagesMapSegments[i].transform)
				{
					if (!chapterTiles[j].GetIsLocked())
					{
						imagesMapFog[i].gameObject.SetActive(false);
						break;
					}
				}
			}
		}

		// Only the first fogged segment in array order gets the beginning sprite and stops
		// catching raycasts.
		for (int i = 0; i < imagesMapFog.Length; i++)
		{
			//first fog must be done differintly (first element of array fog)
			if (imagesMapFog[i].gameObject.activeSelf)
			{
				imagesMapFog[i].overrideSprite = spriteFogBeginning;
                imagesMapFog[i].raycastTarget = false;
                break;
			}
		}


		//calculate marker
        int currentChapter = GetCurrentChapterIndex();

        GSMapChapterTile tile = chapterTiles[currentChapter];
		currentStageMarker.transform.SetParent(tile.transform.parent);
        currentStageMarker.transform.position = tile.imageLocked.transform.position;

		// As the first sibling, the marker is drawn beneath the segment's other children.
		currentStageMarker.SetAsFirstSibling();
	}

    private void SetPositionToLastUnlockedChapter()
    {
        int currentChapter = GetCurrentChapterIndex();
        float screenSizeWidth = Screen.width;
        float parentScale = GetComponentInParent<Canvas>().scaleFactor;
        float middleScreenPointWidth = screenSizeWidth / 2;
        float xPointTile = chapterTiles[currentChapter].transform.position.x; 
        // Example: width 1080, scale factor 2 and tile x 1500 give (1500 - 540) / 2 = 480, so the
        // content moves 480 units left and the tile lands mid-screen.
        float xPointNew = (xPointTile - middleScreenPointWidth) / parentScale;
        contentTransform.localPosition = contentTransform.localPosition + new Vector3( -xPointNew, 0f, 0f);

        //borders min
        if (contentTransform.GetComponent<RectTransform>().anchoredPosition.x > 0 )
            contentTransform.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
            //borders max
        float maxScreenWidth = (screenSizeWidth * imagesMapSegments.Length) / parentScale;
        // The scroll is clamped between 0 and minus screen width times segment count over scale;
        // for 4 segments that is -1080 * 4 / 2 = -2160.
        if (contentTransform.GetComponent<RectTransform>().anchoredPosition.x < -maxScreenWidth)
        {
            contentTransform.GetComponent<RectTransform>().anchoredPosition = new Vector3(-maxScreenWidth, 0f, 0f);
        }
    }

    private int GetCurrentChapterIndex()
    {
        for (int i = 0; i < chapterTiles.Length; i++)
        {
            // Returns index 0 when no tile matches the last unlocked chapter, so chapterTiles must
            // not be empty.
            if (chapterTiles[i].chapterId == DWChapters.GetLastUnlocked())
                return i;
        }
        return 0;
    }

} 
