/*
 * Types strMessageText character by character, with '@' as a line break, into a label on
 * ChangeClothesManager, or on AfterStoryManager when the first is absent. textshow calls itself
 * again via Invoke after fIntervalQ seconds and stops once the message has been emptied.
 */
using UnityEngine;

public class TypingTextAfter : MonoBehaviour 
{
	float			fSumTimeQ;
	public float	fIntervalQ;
	public float	fFastSpeedText;
	public float	fNormalSpeedText;
	public int		iTextQLen;
	public string	strMessageText;
	public string	strViewText;
	public bool		bAnimeStart;
	public bool		bAnimeStatus;
	public bool		bAnimeStatusFirstLoad = true;
	public bool		bLowSpeed;
	public bool		bHighSpeed;
	public bool		bNormalSpeed;
	public bool		bStgEnd;
	public bool		bWaitTalk;
	ChangeClothesManager		GC_ChangeClothesManager;
	AfterStoryManager		GC_AfterStoryManager;
	void Start ()
	{
		// Both lookups need a SceneManager object. Either component may be missing, and a missing
		// one is left null.
		GC_ChangeClothesManager = GameObject.Find("SceneManager").GetComponent<ChangeClothesManager>();
		GC_AfterStoryManager = GameObject.Find("SceneManager").GetComponent<AfterStoryManager>();
	}
	
	public void textshow()
	{
		if(bWaitTalk)
		{
			return;
		}

		if(strMessageText == string.Empty)
		{
			return;
		}
		
		bAnimeStart = true;
		
		fSumTimeQ += fIntervalQ;
		
		// The first call after a start only raises fSumTimeQ to fIntervalQ, for example 0.1, which
		// is not greater than 0.1. From the second call onward, one character is added per call.
		if(bAnimeStart && fSumTimeQ > fIntervalQ)
		{
			if(strMessageText.Length > iTextQLen)
			{
				if(strMessageText.Substring(iTextQLen, 1) == "@")
				{
					strViewText += "\n";
				}
				else
				{
					strViewText += strMessageText.Substring(iTextQLen, 1);
				}
				
				iTextQLen++;
				
				//Text 넣는 곳.
				if(GC_ChangeClothesManager)
				{
					GC_ChangeClothesManager.uilFullLabel.text = strViewText;
				}
				else
				{
					GC_AfterStoryManager.uilFullLabel.text = strViewText;
				}
				fSumTimeQ -= fIntervalQ;
				
				bAnimeStatus = true;
			}
			else
			{
				// With the message reset to empty, the pending Invoke hits the empty check and the
				// chain ends.
				strMessageText 		= string.Empty;
				strViewText			= string.Empty;
				iTextQLen 			= 0;
				bAnimeStatus		= false;
				bAnimeStatusFirstLoad = false;
				bLowSpeed			= false;
				bHighSpeed			= false;
				bNormalSpeed		= false;
				bAnimeStart			= false;
			}
		}
		Invoke("textshow", fIntervalQ);
	}
}
