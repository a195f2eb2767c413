/*
 * Builds the level-goal page from WinConditions: a score panel, a timer panel and one icon per
 * target ball color. Panel positions depend on which goals exist. The headline text is overwritten
 * as each goal is handled, so the text for a ball target replaces the timer text, which replaces
 * the score text.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class LevelTargetPage : MonoBehaviour
{
    public Text textTarget;
    public GameObject targBallRef, timerObj, scoreObj, initPos;
    public Image img;

    List<GameObject> txtFields = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        ShowTarget();
    }

    void ShowTarget()
    {
        timerObj.SetActive(false);
        scoreObj.SetActive(false);
        
        if (WinConditions.targetScore > 0)
        {
            scoreObj.SetActive(true);
            scoreObj.transform.localScale = Vector3.one * .6f;
            Vector3 newPosScore = initPos.transform.localPosition;
            // With a timer also shown, the score moves 150 left and 10 down. It is then centered
            // if no target balls remain, or else lowered another 10.
            if (WinConditions.targetTime > 0)
            {
                newPosScore += transform.right * -150;
                newPosScore -= transform.up * 10;

                scoreObj.transform.localPosition = newPosScore;
            }
            
            
            
            if(WinConditions.TargetBallsLeft() <= 0)
            {
                newPosScore = Vector3.zero;
                scoreObj.transform.localPosition = newPosScore;
            }
            else
            {
                newPosScore -= transform.up * 10;
                scoreObj.transform.localPosition = newPosScore;
            }

            scoreObj.GetComponentInChildren<Text>().text = "" + WinConditions.targetScore;

            txtFields.Add(scoreObj);
            textTarget.text = "Score the below target";
        }

        if (WinConditions.targetTime > 0)
        {
            timerObj.SetActive(true);
            timerObj.transform.localScale = Vector3.one * .6f;
            Vector3 newPosTimer = initPos.transform.localPosition;
            if (WinConditions.targetScore > 0)
            {
                newPosTimer += transform.right * 130;
                newPosTimer -= transform.up * 20;
                timerObj.transform.localPosition = newPosTimer;

                textTarget.text = "Survive till the end of time and score the target";
            }
            else
            {
                textTarget.text = "Survive till the end of time";
            }

            // This placement replaces the one chosen above. With no ball targets, the timer sits
            // 70 below the origin; otherwise it is 130 right and 20 down from initPos, whether or
            // not a score is shown.
            if (WinConditions.TargetBallsLeft() <= 0){
                newPosTimer = Vector3.zero;
                newPosTimer -= transform.up * 70;
                timerObj.transform.localPosition = newPosTimer;
            }else{
                newPosTimer = initPos.transform.localPosition;
                newPosTimer += transform.right * 130;
                newPosTimer -= transform.up * 20;
                timerObj.transform.localPosition = newPosTimer;
            }
            

            // TimeSpan prints hh:mm:ss and Substring(3, 5) keeps mm:ss, so 90 s reads 01:30 and
            // hours are not shown.
            TimeSpan t = new TimeSpan(0, 0, WinConditions.targetTime);
            timerObj.GetComponentInChildren<Text>().text = "" + t.ToString().Substring(3, 5);
            txtFields.Add(timerObj);
        }


        Vector3 newPos = initPos.transform.localPosition;
        newPos -= transform.up * 90;
        newPos -= transform.right * 300;

        int ballTargetCount = 0;
        for (int i = 0; i < WinConditions.targBallsData.Length; i++)
        {
            if (WinConditions.targBallsData[i] > 0)
            {
                ballTargetCount += 1;
            }
        }

        // This offset centers the row, and each icon then adds 120. For two targets, the row
        // starts at -300 + 120 = -180 and icons land at -60 and 60. For three, they land at -130,
        // -10 and 110.
        if (ballTargetCount == 1)
        {
            newPos += transform.right * 170;
        }
        else if (ballTargetCount == 2)
        {
            newPos += transform.right * 120;
        }
        else if (ballTargetCount == 3)
        {
            newPos += transform.right * 50;
        }

        for (int i = 0; i < WinConditions.targBallsData.Length; i++)
        {
            if (WinConditions.targBallsData[i] > 0)
            {
                GameObject go = Instantiate(targBallRef);
                go.SetActive(true);

                go.transform.SetParent(transform);
                go.transform.localScale = Vector3.one * .6f;

                go.transform.localPosition = textTarget.rectTransform.localPosition;
                go.GetComponentInChildren<Text>().text = "" + WinConditions.targBallsData[i];

                // Target index i uses the texture of ballMats[i], made into a sprite covering the
                // whole texture with its pivot at the top-right corner.
                go.GetComponentInChildren<Image>().sprite = Sprite.Create(GameController3.obj.ballMats[i].mainTexture as Texture2D,
                                                                          new Rect(0, 0, GameController3.obj.ballMats[i].mainTexture.width, GameController3.obj.ballMats[i].mainTexture.height), Vector2.one);

                newPos += transform.right * 120;
                go.transform.localPosition = newPos;

                textTarget.text = "Rescue the target birds";
            }
        }
    }
}
