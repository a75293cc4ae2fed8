/*
 * Runs a conference minigame in which the player picks topics from a random draw, answers one
 * question per chosen topic against a draining timer, and then sees the prestige earned. Three
 * panels take turns: panels 0 for topic picks, 1 for answering and 2 for results. nextPanel
 * advances whichever one is active, and panel4Counter tracks the sub-step inside panels 1. The
 * answer handlers set clickedButton and call nextPanel, Update drains timerBars 1, and SetPrestige
 * accumulates the totals that nextPanel books into GameState when results close.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class NGUIConferenceManager : MonoBehaviour {

    [SerializeField]
    UILabel description;
    [SerializeField]
    UILabel txt;
    [SerializeField]
    UISprite window;
    [SerializeField]
    UILabel interestLabelConference4;
    [SerializeField]
    public List<int> drawnQuestions = new List<int>();
    [SerializeField]
    GameObject closeButton;
    [SerializeField]
    UILabel[] conferenceLabels = new UILabel[16];
    [SerializeField]
    UILabel[] prestigeLabels = new UILabel[8];
    [SerializeField]
    GameObject clickToAnswer;

    [SerializeField]
    GameObject[] panels = new GameObject[5];
    [SerializeField]
    GameObject[] highlight = new GameObject[4];
    [SerializeField]
    UISprite[] timerBars = new UISprite[3];
    [SerializeField]
    float howMuchTimeForAnswers = 1f;
    /// <summary>
    /// The topic picks on panels 0 use all six entries and the answers on panels 1 use the first
    /// four. resetClickedButtons clears them between these uses.
    /// </summary>
    [SerializeField]
    bool[] clickedButton = new bool[6];

    bool firstConference = true;
    int clickedButtonCount = 0;
    /// <summary>
    /// This is the sub-step in panels 1: 0 before answering starts, 1 and 2 while an answer is
    /// being chosen, and 3 once it has been scored.
    /// </summary>
    int panel4Counter = 0;
    bool timerOn = false;
    [SerializeField]
    int questionsCount = 0;
    int questionCountTemp = 0;
    /// <summary>
    /// questionInverseCount minus questionsCount gives the current question's slot, which is 0 for
    /// the first question.
    /// </summary>
    int questionInverseCount = 0;
    float timeFromStart = 0f;
    [SerializeField]
    UILabel questionsTitle;
    int totalQuestionPrestige = 0;
    int totalPrestige = 0;
    public static NGUIConferenceManager instance;
    /// <summary>
    /// These are positions in drawnQuestions per question slot. Slots 0 and 1 are always 0 and 1,
    /// and the rest come from the topic picks.
    /// </summary>
    public int[] selectedQuestions = new int[5];
    private Language.conferenceT[] drawnTopics = new Language.conferenceT[5];
    /// <summary>
    /// This stays true from initConference until the results close, so re-enabling the object in
    /// between keeps the conference where it was.
    /// </summary>
    private bool pausedConference;
	/// <summary>
	/// Only the first enable after a loaded save waits for loading, and waitToLoad clears this
	/// flag.
	/// </summary>
	private bool loaded = true;

    void Awake(){
        instance = this;
    }

	void OnEnable(){
		if (SaveLoadManager.instance.isGameLoaded () && loaded) {
			StartCoroutine(waitToLoad());
		} else {
			initConference();
		}
	}

	/// <summary>
	/// Polls once per frame until loading ends. It then hides the conference window if GameState
	/// says the first conference is over, and otherwise starts one.
	/// </summary>
	IEnumerator waitToLoad()
	{
		while (SaveLoadManager.instance.isGameLoading())
		{
			yield return new WaitForEndOfFrame();
		}
		if (GameState.instance.getFirstConference () == false) {
			NGUIManager.GetInstance().hidePanel(panels[0].transform.parent.parent.gameObject);
		} else {
			initConference ();
		}
		loaded = false;
	}

	private void initConference(){
        if (pausedConference == false) {

            // Later conferences fix the count at four and hide the fifth question's prestige row,
            // while the first conference keeps the inspector value.
            firstConference = GameState.instance.getFirstConference();
            if (firstConference == true) {
                questionCountTemp = questionsCount;
                questionInverseCount = questionsCount;
            } else {
                questionsCount = 4;
                questionCountTemp = questionsCount;
                questionInverseCount = questionsCount;
                prestigeLabels[4].transform.parent.gameObject.SetActive(false);
            }
            if (firstConference == true) {
                this.txt.text = Language.getText("CHOOSE_3_OTHER_TOPICS");
            } else {
                this.txt.text = Language.getText("CHOOSE_2_OTHER_TOPICS");
            }
            resetClickedButtons();
            pausedConference = true;
            resetTime();
            totalQuestionPrestige = 0;
            totalPrestige = 0;
            panels[1].GetComponent<Conference4Manager>().disableArrows();
            // This must run before the label loops below, because they read drawnQuestions by
            // index.
            drawQuestionsConference2();
            if (firstConference == true) {
                    GameState.instance.addFinishedConferenceToYearCount();
                for (int i = 0; i < 8; i++) {
                    this.conferenceLabels[i].text = " ";

                }
            }else{
                for (int i = 0; i < 8; i++) {
                    this.conferenceLabels[i].text = Language.instance.conferenceTopics[this.drawnQuestions[i]].topic;
                    
                }
            }
            // The first conference lists topics 0 to 4 in order, stores those indices and disables
            // the remaining three topic buttons. Later conferences re-enable buttons 2 to 7.
            if (firstConference == true) {
                int k = 0;
                for (int j = 0; j < 8; j++) {
                    if (j == 0 || j == 1 || j == 2 || j == 3 || j == 4) {
                        this.conferenceLabels[j].text = (Language.instance.conferenceTopics[k].topic);
                        drawnQuestions[j] = k;
                        k++;
                    } else {
                        conferenceLabels[j].parent.GetComponent<UIButton>().isEnabled = false;
                    }
                }
            } else {
                for (int j = 2; j < 8; j++) {
                    
                    conferenceLabels[j].parent.GetComponent<UIButton>().isEnabled = true;
                }
            }
            this.description.text = Language.getText("CONFERENCE_DESCRIPTION00");
            this.window.height = 690;
            NGUITools.SetActive(this.panels[0], true);
            NGUITools.SetActive(this.panels[1], false);
            NGUITools.SetActive(this.panels[2], false);
            showNextButton();
        }
    }
    
    public void conference2_click0()
    {
        this.clickedButton[0] = !this.clickedButton[0];
        showNextButton();
    }
    
    public void conference2_click1()
    {
        this.clickedButton[1] = !this.clickedButton[1];
        showNextButton();
    }
    
    public void conference2_click2()
    {
        this.clickedButton[2] = !this.clickedButton[2];
        showNextButton();
    }
    
    public void conference2_click3()
    {
        this.clickedButton[3] = !this.clickedButton[3];
        showNextButton();
    }
    
    public void conference2_click4()
    {
        this.clickedButton[4] = !this.clickedButton[4];
        showNextButton();
    }
    
    public void conference2_click5()
    {
        this.clickedButton[5] = !this.clickedButton[5];
        showNextButton();
    }
    
    /// <summary>
    /// Recounts every toggle on each call and hides the close button while panels 1 is active. On
    /// panels 0 it enables the child button only for an exact pick count, 3 in the first conference
    /// and 2 later, so a fourth pick disables it again.
    /// </summary>
    void showNextButton()
    {
        this.clickedButtonCount = 0;
        if (panels[1].activeSelf == false) {
            NGUITools.SetActive(closeButton, true);
        }
        else {
            NGUITools.SetActive(closeButton, false);
        }
        for (int i = 0; i < 6; i++) {
            if (clickedButton[i]) {
                this.clickedButtonCount++;
            }
        }
        if (panels[0].activeSelf == true){
            if (this.clickedButtonCount == 3 && firstConference == true) {
                this.closeButton.transform.GetChild(0).GetComponent<UIButton>().isEnabled = true;
            }else if(this.clickedButtonCount == 2 && firstConference == false){
                this.closeButton.transform.GetChild(0).GetComponent<UIButton>().isEnabled = true;
            }else{
                this.closeButton.transform.GetChild(0).GetComponent<UIButton>().isEnabled = false;
            }
        }
    }

    /// <summary>
    /// Panels are checked from results back to topic choice, and every branch except the last one
    /// returns, so each call moves exactly one step.
    /// </summary>
    public void nextPanel(){
        // Closing the results marks the first conference as done, books totalPrestige and clears
        // pausedConference so the next enable starts fresh. It also returns the window to y 0.
        if (panels[2].activeSelf == true) {
            this.firstConference = false;
            GameState.instance.setFirstConference(this.firstConference);
            resetClickedButtons();
            GameState.instance.AddConferencePrestige(totalPrestige);
            GameState.instance.UpdatePrestige();
            NGUITools.SetActive(this.panels[2], false);
            NGUITools.SetActive(this.panels[0], true);
            pausedConference = false;
            NGUIManager.GetInstance().hidePanel(panels[0].transform.parent.parent.gameObject);
            window.transform.parent.parent.transform.localPosition = new Vector3(window.transform.parent.parent.transform.localPosition.x, 0f, window.transform.parent.parent.transform.localPosition.z);
            return;
        }
        if (panels[1].activeSelf == true) {
            // Step 0 starts answering: it highlights all four answers, raises the interest label
            // and starts the timer.
            if (panel4Counter == 0) {
                description.text = Language.getText("CONFERENCE_DESCRIPTION02");
                for(int i = 0; i<4; i++){
                    highlight[i].SetActive(true);
                }
                clickToAnswer.SetActive(false);
                interestLabelConference4.alpha = 1f;
                this.playTime();
                panels[1].GetComponent<Conference4Manager>().OnCloseButton();
                showNextButton();
                panel4Counter++;
                NGUIManager.GetInstance().startSpecialCase();
                return;
            } else if (panel4Counter == 1) {
                panel4Counter++;
                return;
            } else if (panel4Counter == 2) {
                // Step 2 scores the first selected answer. Its effect[0] goes to the prestige row
                // for the current slot, and then the timer pauses.
                for (int i = 0; i < 4; i++) {
                    description.text = Language.getText("CONFERENCE_DESCRIPTION03");
                    if (clickedButton[i]) {
                        panels[1].GetComponent<Conference4Manager>().onAnswerShowIcons(i);
                        Language.answer answer = Language.instance.conferenceTopics[this.drawnQuestions[selectedQuestions[(questionInverseCount - questionsCount)]]].answer[i];
                        SetPrestige(questionInverseCount - questionsCount, answer.effect[0]);
						panel4Counter++;
                        pauseTime();
                        return;
                    }
                }
            } else if (panel4Counter == 3) {
                // Step 3 either loads the next question or, after the last one, shows the results,
                // copies the remaining time into timerBars 2 and scores it as row 6. With four
                // questions the slot runs 0 to 3 and the title shows 1 to 4.
                description.text = " ";
                panels[1].GetComponent<Conference4Manager>().disableArrows();
                panel4Counter = 0;
                if (questionsCount > 1) {
                    clickToAnswer.SetActive(true);
                    for(int i = 0; i<4; i++){
                        highlight[i].SetActive(false);
                    }
                    questionsCount--;
					resetClickedButtons ();
                    interestLabelConference4.alpha = 0.1f;
					// Turning panels 1 off and on around setLabels makes it show the new question.
					NGUITools.SetActive (this.panels [1], false);
					setLabels (questionInverseCount - questionsCount);
					questionsTitle.text = Language.getText ("QUESTIONS") + " " + (questionInverseCount - questionsCount + 1).ToString ();
                    NGUITools.SetActive(this.panels[1], true);
                } else {
                    NGUIManager.GetInstance().stopSpecialCase();
                    NGUITools.SetActive(this.panels[1], false);
                    NGUITools.SetActive(this.panels[2], true);
                    NGUITools.SetActive(closeButton, true);
                    questionsCount = questionCountTemp;
                    timerBars[2].fillAmount = timerBars[1].fillAmount;
					SetPrestige(6, calculatePrestigeFromInterest());
                    
                    resetConference();
                }
                return;
            }
        }
        // Toggle i picks drawnQuestions entry 2 + i, taking up to three in index order. For
        // example, toggles 1 and 4 set slots 2 and 3 to 3 and 6.
        if (panels[0].activeSelf) {
                selectedQuestions[0] = 0;
                selectedQuestions[1] = 1;
                int picked = 0;
                for (int i = 0; i < clickedButton.Length; i++) {
                    if (clickedButton[i] && picked < 3) {
                        selectedQuestions[(2 + picked)] = 2 + i;
                        picked++;
                    }
                }
                for (int i = 0; i < 5; i++) {
                    conferenceLabels[i + 8].text = Language.instance.conferenceTopics[this.drawnQuestions[selectedQuestions[i]]].topic;
                }
                window.height = 935;
                resetClickedButtons();
                NGUITools.SetActive(panels[0], false);
                NGUITools.SetActive(panels[1], true);
                clickToAnswer.SetActive(true);
                NGUITools.SetActive(closeButton, false);
                // Moves the window up to y 215 for the taller answering layout, and the results
                // branch moves it back to 0.
                window.transform.parent.parent.transform.localPosition = new Vector3(window.transform.parent.parent.transform.localPosition.x, 215f, window.transform.parent.parent.transform.localPosition.z);
                questionsTitle.text = Language.getText("QUESTIONS") + " 1";
                description.text = Language.getText("CONFERENCE_DESCRIPTION01");
                this.setLabels(0);
        }
    }

    /// <summary>
    /// Writes the question text and its four answers for slot i, and does nothing for slots outside
    /// selectedQuestions.
    /// </summary>
    void setLabels(int i)
    {
            if (i >= 0 && i < selectedQuestions.Length)
            {
                conferenceLabels[13].text = Language.instance.conferenceTopics[this.drawnQuestions[selectedQuestions[i]]].text;
                conferenceLabels[14].text = Language.instance.conferenceTopics[this.drawnQuestions[selectedQuestions[i]]].answer[0].text;
                conferenceLabels[15].text = Language.instance.conferenceTopics[this.drawnQuestions[selectedQuestions[i]]].answer[1].text;
                conferenceLabels[16].text = Language.instance.conferenceTopics[this.drawnQuestions[selectedQuestions[i]]].answer[2].text;
                conferenceLabels[17].text = Language.instance.conferenceTopics[this.drawnQuestions[selectedQuestions[i]]].answer[3].text;
            }
    }
    
    /// <summary>
    /// Adds a random topic index that is not already in the list, and retries by recursion when it
    /// draws a repeat. Once the list holds eleven entries it adds nothing, so eleven calls need at
    /// least eleven topics to finish.
    /// </summary>
    void draw(int i)
    {
		
        int count = 0;
		int topic = UnityEngine.Random.Range(0, Language.instance.conferenceTopics.Count);
		if (this.drawnQuestions.Count == 0) {
			this.drawnQuestions.Add(topic);
		} else if (drawnQuestions.Count < 11) {
			for (int j = 0; j < this.drawnQuestions.Count; j++) {
				if (this.drawnQuestions[j] == topic && this.drawnQuestions.Count < 11) {
					count++;
				} 
			}
			if (count == 0) {
				this.drawnQuestions.Add(topic); 
			} else {
				this.draw(i);
			}
		}
    }
    
    /// <summary>
    /// This can also be run from the component's context menu in the Unity editor.
    /// </summary>
    [ContextMenu("DrawConferenceQuestions")]
    void drawQuestionsConference2()
    {
        this.drawnQuestions.Clear();
        for (int i = 0; i < 11; i++) {
            this.draw(i);
        }
    }
    
    void resetClickedButtons()
    {
        for (int i = 0; i < clickedButton.Length; i++) {
            clickedButton[i] = false;
        }
        this.clickedButtonCount = 0;
    }
    
    /// <summary>
    /// Clicking an answer not yet chosen during step 1 or 2 makes it the only selection. It then
    /// reaches step 2 through nextPanel and previews the answer's effects in the order 4, 1, 3, 2,
    /// 0. Clicking the chosen answer again calls nextPanel, which scores it at step 2 or moves on
    /// at step 3.
    /// </summary>
    public void conference3_click0()
    {
		if((panel4Counter == 1 && !clickedButton[0])|| (panel4Counter == 2 && !clickedButton[0])){
			panel4Counter = 1;
			this.resetClickedButtons();
            clickedButton[0] = true;
			nextPanel();
			showNextButton();
			Language.answer answer = Language.instance.conferenceTopics[this.drawnQuestions[selectedQuestions[(questionInverseCount - questionsCount)]]].answer[0];
			panels[1].GetComponent<Conference4Manager>().onAnswerChangeEffects(0, answer.effect[4], answer.effect[1], answer.effect[3], answer.effect[2], answer.effect[0]);
		}else if (panel4Counter >= 2 && clickedButton[0]) {
			nextPanel();
		}
    }

	/// <summary>
	/// Picks and confirms answer 0 in one call: it fades in its highlight and hides the others. The
	/// two nextPanel calls then take the counter from 1 to 2 and score the answer at step 2.
	/// </summary>
	public void conference3_click0_next()
	{
        for (int i = 0; i<4; i++) {
            if (i == 0) {
                highlight[i].GetComponent<TweenAlpha>().PlayForward();
            } else {
                highlight[i].SetActive(false);
            }
        }
		panel4Counter = 1;
		this.resetClickedButtons();
		clickedButton[0] = true;
		nextPanel();
		showNextButton();
		Language.answer answer = Language.instance.conferenceTopics[this.drawnQuestions[selectedQuestions[(questionInverseCount - questionsCount)]]].answer[0];
		panels[1].GetComponent<Conference4Manager>().onAnswerChangeEffects(0, answer.effect[4], answer.effect[1], answer.effect[3], answer.effect[2], answer.effect[0]);
		nextPanel ();
	}
    
    public void conference3_click1()
    {
		if((panel4Counter == 1 && !clickedButton[1])|| (panel4Counter == 2 && !clickedButton[1])){
			panel4Counter = 1;
			this.resetClickedButtons();
            clickedButton[1] = true;
			nextPanel();
			showNextButton();
			Language.answer answer = Language.instance.conferenceTopics[this.drawnQuestions[selectedQuestions[(questionInverseCount - questionsCount)]]].answer[1];
			panels[1].GetComponent<Conference4Manager>().onAnswerChangeEffects(1, answer.effect[4], answer.effect[1], answer.effect[3], answer.effect[2], answer.effect[0]);
		}else if (panel4Counter >= 2 && clickedButton[1]) {
			nextPanel();
		}
    }
	/// <summary>
	/// Same as conference3_click0_next, for answer 1.
	/// </summary>
	public void conference3_click1_next()
	{
        for (int i = 0; i<4; i++) {
            if (i == 1) {
                highlight[i].GetComponent<TweenAlpha>().PlayForward();
            } else {
                highlight[i].SetActive(false);
            }
        }
		panel4Counter = 1;
		this.resetClickedButtons();
		clickedButton[1] = true;
		nextPanel();
		showNextButton();
		Language.answer answer = Language.instance.conferenceTopics[this.drawnQuestions[selectedQuestions[(questionInverseCount - questionsCount)]]].answer[1];
		panels[1].GetComponent<Conference4Manager>().onAnswerChangeEffects(1, answer.effect[4], answer.effect[1], answer.effect[3], answer.effect[2], answer.effect[0]);
		nextPanel ();
	}
    
    public void conference3_click2()
    {
		if((panel4Counter == 1 && !clickedButton[2])|| (panel4Counter == 2 && !clickedButton[2])){
			panel4Counter = 1;
			this.resetClickedButtons();
            clickedButton[2] = true;
			nextPanel();
			showNextButton();
			Language.answer answer = Language.instance.conferenceTopics[this.drawnQuestions[selectedQuestions[(questionInverseCount - questionsCount)]]].answer[2];
			panels[1].GetComponent<Conference4Manager>().onAnswerChangeEffects(2, answer.effect[4], answer.effect[1], answer.effect[3], answer.effect[2], answer.effect[0]);
		}else if (panel4Counter >= 2 && clickedButton[2]) {
			nextPanel();
		}
    }
	/// <summary>
	/// Same as conference3_click0_next, for answer 2.
	/// </summary>
	public void conference3_click2_next()
	{
        for (int i = 0; i<4; i++) {
            if (i == 2) {
                highlight[i].GetComponent<TweenAlpha>().PlayForward();
            } else {
                highlight[i].SetActive(false);
            }
        }
		panel4Counter = 1;
		this.resetClickedButtons();
		clickedButton[2] = true;
		nextPanel();
		showNextButton();
		Language.answer answer = Language.instance.conferenceTopics[this.drawnQuestions[selectedQuestions[(questionInverseCount - questionsCount)]]].answer[2];
		panels[1].GetComponent<Conference4Manager>().onAnswerChangeEffects(2, answer.effect[4], answer.effect[1], answer.effect[3], answer.effect[2], answer.effect[0]);
		nextPanel ();
	}
    
    public void conference3_click3()
    {
		if((panel4Counter == 1 && !clickedButton[3])|| (panel4Counter == 2 && !clickedButton[3])){
			panel4Counter = 1;
			this.resetClickedButtons();
            clickedButton[3] = true;
			nextPanel();
			showNextButton();
			Language.answer answer = Language.instance.conferenceTopics[this.drawnQuestions[selectedQuestions[(questionInverseCount - questionsCount)]]].answer[3];
			panels[1].GetComponent<Conference4Manager>().onAnswerChangeEffects(3, answer.effect[4], answer.effect[1], answer.effect[3], answer.effect[2], answer.effect[0]);
		}else if (panel4Counter >= 2 && clickedButton[3]) {
			nextPanel();
		}
    }
	/// <summary>
	/// Same as conference3_click0_next, for answer 3.
	/// </summary>
	public void conference3_click3_next()
	{
        for (int i = 0; i<4; i++) {
            if (i == 3) {
                highlight[i].GetComponent<TweenAlpha>().PlayForward();
            } else {
                highlight[i].SetActive(false);
            }
        }
		panel4Counter = 1;
		this.resetClickedButtons();
		clickedButton[3] = true;
		nextPanel();
		showNextButton();
		Language.answer answer = Language.instance.conferenceTopics[this.drawnQuestions[selectedQuestions[(questionInverseCount - questionsCount)]]].answer[3];
		panels[1].GetComponent<Conference4Manager>().onAnswerChangeEffects(3, answer.effect[4], answer.effect[1], answer.effect[3], answer.effect[2], answer.effect[0]);
		nextPanel ();
	}

    /// <summary>
    /// Drains timerBars 1 by deltaTime / (howMuchTimeForAnswers * questionCountTemp) until it
    /// reaches timerBars 0, so each question's slice lasts howMuchTimeForAnswers seconds. For
    /// example, 1 second and 4 questions drain 0.25 per second.
    /// </summary>
    void Update(){
        if (timerOn) {
            if (timerBars[0].fillAmount < timerBars[1].fillAmount) {
                timerBars[1].fillAmount -= Time.deltaTime / (howMuchTimeForAnswers * questionCountTemp);
            }else{
                timerOn = false;
            }
        }
    }

    public void resetTime(){
        timerOn = false;
        timerBars[1].fillAmount = 1f;
        timerBars[0].fillAmount = 0f;
        timerBars[2].fillAmount = 0f;
    }

    public void pauseTime(){
        // Sets the next stop one slice below the current fill, so unused time carries over. For
        // example, pausing at 0.8 with 4 questions lets the next question drain down to 0.55.
        timerBars[0].fillAmount = timerBars[1].fillAmount - (1f / questionCountTemp);
        timerOn = false;
        timeFromStart = timerBars[1].fillAmount;
    }

    public void playTime(){
		// Only the first question, when the count is still 5 in the first conference or 4 later,
		// refills the bar to 1 and sets its stop at 1 minus one slice. Otherwise the bar resumes
		// toward the stop that pauseTime set.
		if (questionsCount == 5 && firstConference) {
			timerBars[1].fillAmount = 1f;
			timerBars[0].fillAmount = timerBars[1].fillAmount - (1f / questionCountTemp);
		} else if (questionsCount == 4 && !firstConference) {
			timerBars[1].fillAmount = 1f;
			timerBars[0].fillAmount = timerBars[1].fillAmount - (1f / questionCountTemp);
		}
        timerOn = true;
    }

    public void resetConference(){
        resetClickedButtons();
    }

	/// <summary>
	/// Scales the prestige by the GameState multiplier and writes row i, with a plus sign when
	/// positive. Rows below 5 also add to the subtotal in label 5, and every call adds to the total
	/// in label 7; for example, effect 2 with multiplier 3 shows +6.
	/// </summary>
	void SetPrestige(int i, int prestige)
	{
		prestige *= GameState.instance.getPrestigeMultiplier ();

		if (prestige < 0) {
			prestigeLabels [i].text = prestige.ToString ();
		} else if (prestige == 0) {
			prestigeLabels [i].text = prestige.ToString ();
		} else {
			prestigeLabels [i].text = "+" + prestige.ToString ();
		}
		if (i < 5) {
			totalQuestionPrestige += prestige;
			if (totalQuestionPrestige <= 0) {
				prestigeLabels [5].text = totalQuestionPrestige.ToString ();
			} else {
				prestigeLabels [5].text = "+" + totalQuestionPrestige.ToString ();
			}
		}
		totalPrestige += prestige;
		if (totalPrestige <= 0) {
			prestigeLabels[7].text = totalPrestige.ToString();
		} else {
			prestigeLabels[7].text = "+" + totalPrestige.ToString();
		}

        if (i == 6) {
            if (prestige <= 0) {
                prestigeLabels[6].text = prestige.ToString();
            }
            else {
                prestigeLabels[6].text = "+" + prestige.ToString();
            }
        }
	}

	/// <summary>
	/// Scores the fill left in timerBars 1. Above 0.5 gives 4, from 0.25 to below 0.5 gives 2, any
	/// positive fill below 0.25 gives 1, and an empty bar gives 0; for example, 0.3 gives 2.
	/// </summary>
	private int calculatePrestigeFromInterest()
	{
		int prestige = 0;
		if (timerBars [1].fillAmount > 0.5f) {
			prestige = 4;
		} else if (timerBars [1].fillAmount < 0.5f && timerBars [1].fillAmount >= 0.25f) {
			prestige = 2;
		} else if (timerBars [1].fillAmount < 0.25f && timerBars [1].fillAmount >= 0.125f) {
			prestige = 1;
		} else if (timerBars [1].fillAmount < 0.125f && timerBars [1].fillAmount > 0f) {
			prestige = 1;
		} else {
			prestige = 0;
		}
		return prestige;
	}
}
