/*
 * Base guide action: performing any action pauses all AI and freeing one resumes it, so every
 * subclass shown calls these base methods first.
 */
using UnityEngine;

public class GuideBaseAction
{


	public GuideAttr guideAttr;

	public  virtual void  PerformAction(string param)
	{
        AISystem.Instance.PauseAllAI();
    }
    
	public virtual void  InitGuideAttr(GuideAttr attr)
	{}
    
	public virtual void FreeAction()
	{
        AISystem.Instance.ResumeAllAI();
    }

}
