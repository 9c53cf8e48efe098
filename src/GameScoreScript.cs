/*
 * Displays an integer as a row of wei Num sprites, which init creates from the num prefab, with
 * index 0 holding the ones digit. setNumber writes each place value, decides which leading places
 * show and positions the used sprites through getpositionX according to align. TweenToNumber
 * animates changes through a NumEffect made from Effect_Link on first use and chosen by its Name.
 * init has to run before setNumber, which indexes NumList.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Utils;
using Welrotec.Core.Events;
public class GameScoreScript : DisplayObjectContainer
{
    public Num num;
    public NumEffect Effect_Link;

    public string Name;
    public int wei;
    public int SortId;
    public string SortName = string.Empty;
    public bool showAll;
    public string align = "center";
    public float numWidth = 0.5f;
    public float Sale = 1.0f;

    private ArrayList NumList;
    public int currentScore;
    private NumEffect NumTween;
    public GameScoreScript()
	{
	}
	/// <summary>
	/// With a tween present the reset goes through it, since ChangeTweenNum keeps its own score and
	/// pending amount; otherwise the sprites are set directly.
	/// </summary>
	public void ReInit(int InitScore)
	{
        if (NumTween != null)
        {
            if (NumTween.Name.Equals("ChangeTweenNum"))
            {
                (NumTween as ChangeTweenNum).reInit(InitScore);
            }
            else if (NumTween.Name.Equals("SaleTweenNum"))
            {
                (NumTween as SaleTweenNum).reInit(InitScore);
            }
        }
        else
        {
            setNumber(InitScore);
        }
    }

        public void init()
		{
			if (NumList == null)
			{
				NumList = new ArrayList();
			}
            // numWidth is multiplied by 100 on every call (e.g. 0.5 becomes 50), and each call
            // appends another wei sprites.
            numWidth = numWidth * 100;
            for (int i = 0; i < wei; i++)
            {
                Num Score = (Num)Instantiate(num);
                addChild(Score, true);

                Score.x = 0;
                Score.y = 0;
                Score.init(Name, showAll, Sale, SortName, SortId);

                NumList.Add(Score);
            }
            setNumber(currentScore);
        }

		public void TweenToNumber(int score, Hashtable Value)
		{
			// The effect is created and initialised only once, starting from currentScore, and
			// later calls go straight to Change.
			if (NumTween == null)
			{
                NumTween = (NumEffect)Instantiate(Effect_Link);
                NumTween.transform.parent = this.transform;
                if (NumTween.Name.Equals("ChangeTweenNum"))
                {
                    Hashtable Hash = new Hashtable();
                    Hash.Add("Callback", (string)Value["callback"]);
                    Hash.Add("updateCallback", (string)Value["updateCallback"]);
                    Hash.Add("CallbackTarget", (GameObject)Value["callbackTarget"]);
                    (NumTween as ChangeTweenNum).init(this, currentScore, Hash);
                }
                else if (NumTween.Name.Equals("SaleTweenNum"))
                {
                    Hashtable Hash = new Hashtable();
                    if (Value != null && Value.ContainsKey("SaleDelay"))
                    {
                        Hash.Add("SaleDelay", (float)Value["SaleDelay"]);
                    }
                    (NumTween as SaleTweenNum).init(this, currentScore, Hash);
                }
                else
                {
                    print("eroor=====init=========================");
                }
			}

            // For ChangeTweenNum, score is an amount to add and Value must hold addNum, while
            // SaleTweenNum receives only the score.
            if (NumTween.Name.Equals("ChangeTweenNum"))
            {
                Hashtable Hash_ = new Hashtable();
                Hash_.Add("Score", score);
                Hash_.Add("add", (int)Value["addNum"]);
                if (Value.Contains("delay"))
                {
                    Hash_.Add("delay", (float)Value["delay"]);
                }
                (NumTween as ChangeTweenNum).Change(Hash_);
            }
            else if (NumTween.Name.Equals("SaleTweenNum"))
            {
                Hashtable Hash_ = new Hashtable();
                Hash_.Add("Score", score);
                (NumTween as SaleTweenNum).Change(Hash_);
            }
            else
            {
                print("eroor=====cahnge=========================");
            }

		}
		public void setNumber(int score)
		{
            //比如吃鱼灭分。
            if (score < currentScore)
            {
                // A falling score resets every sprite before the new digits are written.
                for (int j = 0; j < wei; j++)
                {
                    (NumList[j] as Num).Reset();
                }
            }
            
            currentScore = score;
			int nums = 0;
			// Place i is floor(score / 10^i) mod 10. Places above the ones digit show when
			// nonzero, when zero but already visible with a nonzero score, or when the score
			// exceeds that place's largest value. Otherwise showAll stops the loop; without it, a
			// visible sprite gets -1 and a hidden one stops the loop. E.g. with wei 4 and score
			// 305, places 5, 0 and 3 are set and a hidden fourth sprite stops the loop, so nums is
			// 3.
			for (int i = 0; i < wei; i++)
			{
				int tmp_num = 0;
				if (i == 0)
				{
					nums++;
					tmp_num = score % 10;
					(NumList[i] as Num).setNum(tmp_num);
				}
				else
				{
                    tmp_num = (int)Mathf.Floor(score / Mathf.Pow(10, i)) % 10;
                    Num NumSp = (NumList[i] as Num);

                    if (
                        tmp_num > 0
                        || (tmp_num == 0 && NumSp.visible && score != 0)
                        || score > Mathf.Pow(10, i + 1) - 1
                        )
					{
                        nums++;
                        NumSp.setNum(tmp_num);
					}
					else
					{
                        if (showAll)
                        {
                            break;
                        }
                        else
                        {
                            if (NumSp.visible)
                            {
                                NumSp.setNum(-1);
                            }
                            else
                            {
                                break;
                            }
                        }
                        
						
					}
				}
			}

            // showAll lays out all wei sprites, however many were set.
            if (showAll)
            {
                nums = wei;
            }

			if (nums > 0)
			{
				for (int j = 0; j < nums; j++)
				{
                    Num n = (NumList[j] as Num);
					n.x = getpositionX(j, nums);
				}
			}

		}

		/// <summary>
		/// left puts the highest shown place at numWidth/2 and grows right, right starts the ones
		/// digit at -numWidth/2 and grows left, and centre spreads around zero. E.g. with numWidth
		/// 50, three centred places get x of 50, 0 and -50, and four get 75, 25, -25 and -75.
		/// </summary>
		private float getpositionX(int p, int weiNum)
		{
            if (this.align.Equals("left"))
            {
                p = weiNum - p - 1;
                return numWidth * p + numWidth / 2;
            }
            else if (this.align.Equals("right"))
            {
                return -numWidth * p - numWidth / 2;
            }
            else
            {
                if (weiNum % 2 == 1)
                {
                    return (Mathf.Floor(weiNum / 2) - p) * numWidth;
                }
                else
                {
                    return (Mathf.Floor(weiNum / 2) - p) * numWidth - numWidth / 2;
                }
            }
		}


		public void Dispose()
		{
			// Disposes the tween effect before this object's own GameObject is destroyed.
			if (NumTween != null)
			{
				NumTween.Dispose();
			}
			base.Dispose();
            Destroy(gameObject);
		}
	}
