/*
 * Binds the story chapter screen's widgets in Awake: the chapter map, the top bar, the star count
 * and chapter reward, and four reward boxes with their open and idle effects. Other code drives
 * these references; this class only looks them up.
 */
using UnityEngine;

public class UIStoryLevel : UIBase
{
    public UIChapterMap chapterMap;
    public UITop top;
    public UILabel lblStarNum;
    public UITexture txtChapterReward;
    public GameObject chapterRewardEffect;
    public UITexture txtChapter;
    public GameObject boxes;
    public GameObject boxOne;
    public GameObject boxTwo;
    public GameObject boxThree;
    public GameObject boxFour;
    public ParticleSystem[][] boxOpenEffect;
    public GameObject[] boxStaticEffect;

	void Awake ()
	{
        base.Awake();
        chapterMap = transform.Find("ChapterMap").GetComponent<UIChapterMap>();
        lblStarNum = transform.Find("ChapterMap/bottom/BoxReward/lblNum").GetComponent<UILabel>();
        top = transform.Find("Top").GetComponent<UITop>();
        txtChapterReward = transform.Find("ChapterMap/bottom/BoxReward/txtBox").GetComponent<UITexture>();
        chapterRewardEffect = transform.Find("ChapterMap/bottom/BoxReward/txtBox/effect").gameObject;
	    boxes = transform.Find("ChapterMap/Boxes").gameObject;
        boxOne = transform.Find("ChapterMap/Boxes/boxFirst").gameObject;
	    boxTwo = transform.Find("ChapterMap/Boxes/boxSecond").gameObject;
	    boxThree = transform.Find("ChapterMap/Boxes/boxThree").gameObject;
        boxFour = transform.Find("ChapterMap/Boxes/boxFour").gameObject;
        // Box effects are found by child index under Boxes, not by name, so index 0 to 3 follows
        // the hierarchy order. GetComponentsInChildren without the includeInactive flag returns
        // only the active particle systems under each "Particle System" node.
        boxOpenEffect = new ParticleSystem[4][];
        boxStaticEffect = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            boxOpenEffect[i] = boxes.transform.GetChild(i).Find("Particle System").GetComponentsInChildren<ParticleSystem>();
            boxStaticEffect[i] = boxes.transform.GetChild(i).Find("effect").gameObject;
        }
	}
}
