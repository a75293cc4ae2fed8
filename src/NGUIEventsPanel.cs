/*
 * Displays the first event queued in RandomEventsManager.instance.eventsToShow in an NGUI window
 * and drives its answer flow. OnEnable picks a layout by answer count: more than one answer shows
 * the answer buttons, otherwise the text and effects are shown at once. In the choice layout,
 * clicking the same answer twice in a row, or calling OnNextClick, submits it through SetAnswer
 * and CheckEffectAnswer and switches to the result layout, after which a further click closes.
 * closePanel resets the widgets, clears the manager's generated data, hides the panel and then
 * notifies the manager. All text comes from Language keys built from the event id, answer index
 * and effect slot.
 */
using System;
using UnityEngine;

public class NGUIEventsPanel : MonoBehaviour
{
    /// <summary>
    /// choice is used when the first queued event has more than one answer; noChoice covers one
    /// answer or none.
    /// </summary>
    public enum eventPanelType
    {
        noChoice,
        choice
    }

    [SerializeField]
    public UILabel  label_description   ;
     
    [SerializeField]
    private UILabel lable_title         ;

    [SerializeField]
    private UISprite eventWindow        ;

    [SerializeField]
    private UIButton button_close;

    [SerializeField]
    private GameObject eventAnswers     ;

    /// <summary>
    /// Indexed by answer position, so it needs at least as many entries as the event has answers.
    /// </summary>
    [SerializeField]
    public UILabel[] lable_answer       ;

    [SerializeField]
    private UISprite answer_chosen      ;

    [SerializeField]
    private GameObject eventEffects     ;

    [SerializeField]
    public UILabel[] lable_effect       ;

    /// <summary>
    /// Parallel to lable_effect: slot i shows either the label or this icon, so it needs at least
    /// lable_effect.Length entries.
    /// </summary>
    [SerializeField]
    private GameObject[] icon_effect    ;

    [SerializeField]
    private UIButton[] arrow_selected   ;

    [SerializeField]
    private UIWidget divider;

    /// <summary>
    /// Both entries must be assigned, since OnEnable sets their alpha to 0 each time an event is
    /// built.
    /// </summary>
    [SerializeField]
    private UISprite[] highlight=new UISprite[2];

    /// <summary>
    /// Stays 0 until the first answer click of the current event, which enables button_close once;
    /// ResetEventPanel sets it back to 0.
    /// </summary>
    private int clickedButtons ;

    [SerializeField]
    private int selectedAnswer;

    private bool[] answerClicked;

    /// <summary>
    /// True once the result layout is showing; while false in the choice layout, a confirming click
    /// submits the answer instead of closing.
    /// </summary>
    private bool canCloseWindow=false;

    private eventPanelType currentEvent;

    /// <summary>
    /// Set when OnEnable builds an event and cleared only in closePanel, so disabling and
    /// re-enabling the object mid-event keeps the current content instead of rebuilding it.
    /// </summary>
    private bool pauseEvent = false;

    
    /// <summary>
    /// Consecutive clicks on answer 1 and answer 2; each answer handler zeroes the other counter,
    /// so a confirmation needs two clicks in a row on the same answer.
    /// </summary>
    private int clickCounter1,clickCounter2 ;
    /// <summary>
    /// Set in Awake; the last instance to wake is the one kept.
    /// </summary>
    public static NGUIEventsPanel instance;

    private void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        if (!pauseEvent)
        {
            pauseEvent = true;
            highlight[0].alpha = 0;
            highlight[1].alpha = 0;
            // With an empty queue nothing is built, but pauseEvent stays true until closePanel
            // runs.
            if (RandomEventsManager.instance.eventsToShow.Count > 0)
            {
                if (RandomEventsManager.instance.eventsToShow[0].answers.Length > 1)
                {
                    currentEvent = eventPanelType.choice;

                }
                else
                {
                    currentEvent = eventPanelType.noChoice;
                }
                showEvent(currentEvent);
            }
            // Runs after showEvent, so it overrides the true set by showChoiceEvent: a fresh
            // choice event needs an answer submitted before a click can close it.
            canCloseWindow = false;
        }
    }
    void Start()
    {
        // Start runs after the first OnEnable, which is why ResetEventPanel checks this array for
        // null.
        answerClicked = new bool[2];
    }

    void showEvent(eventPanelType ev)
    {
        switch (ev)
        {
        case eventPanelType.choice:
            showChoiceEvent();
            break;
        case eventPanelType.noChoice:
            showNoChoiceEvent();
            break;
        }
    }

    void setEventData()
    {
        // CheckQuestionText runs before any text is read. Keys use the event id, e.g. id 12 gives
        // EVENT_TEXT_12 and EVENT_TITLE_12; only the description goes through placeholder
        // replacement.
        RandomEventsManager.instance.CheckQuestionText();
        string eventDescription = Language.getText("EVENT_TEXT_" + RandomEventsManager.instance.eventsToShow[0].id.ToString());

        label_description.text = replaceWithData(eventDescription);
   

        lable_title.text = Language.getText("EVENT_TITLE_" + RandomEventsManager.instance.eventsToShow[0].id.ToString());
    }
    void showChoiceEvent()
    {
        clickCounter1 = 0;
        clickCounter2 = 0;
        button_close.isEnabled = false;

        setEventData();
        // Window height and divider placement differ per layout: -270 here, -300 for no-choice and
        // -380 for results, and the divider is re-anchored before each is shown.
        eventWindow.bottomAnchor.absolute = -270;

        divider.SetAnchor(answer_chosen.transform);
        divider.bottomAnchor.absolute = -170;
        divider.UpdateAnchors();
        NGUITools.SetActive(divider.gameObject, false);

        for (int i = 0; i < RandomEventsManager.instance.eventsToShow[0].answers.Length; i++)
        {
            // Answers with id -1 keep whatever text their label already had. Key example: event
            // 12, answer index 1 gives EVENT_ANSWER_TEXT_12_1.
            if (RandomEventsManager.instance.eventsToShow[0].answers[i].id != -1)
            {
                string answerText = Language.getText("EVENT_ANSWER_TEXT_" + RandomEventsManager.instance.eventsToShow[0].id.ToString() + "_" + i);

                lable_answer[i].text = replaceWithData(answerText);
            }
        }
        NGUITools.SetActive(eventAnswers, true);

        canCloseWindow = true;
    }
    void showNoChoiceEvent()
    {
        // Called before any text is filled in; the effects of answers[0] are then listed.
        RandomEventsManager.instance.CheckEffectsAutomatic();

        button_close.isEnabled = true;

        setEventData();
        eventWindow.bottomAnchor.absolute = -300;
        NGUITools.SetActive(divider.gameObject, true);

        divider.SetAnchor(label_description.transform);
        divider.bottomAnchor.absolute = 50;
        divider.UpdateAnchors();

        eventEffects.SetActive(true);
        for (int i = 0; i < lable_effect.Length; i++)
        {
          
            // Effect slots beyond the answer's effect count, or all of them for an event with no
            // answer, are hidden: the label and the icon.
            if (RandomEventsManager.instance.eventsToShow[0].answers.Length > 0 && i < RandomEventsManager.instance.eventsToShow[0].answers[0].effects.Length)
            {
                // Prestige effects are shown as an icon with a number. int.Parse throws if the
                // value is not an integer. Positive values get a "+" prefix, e.g. "5" becomes "+5".
                // Zero and negative values are shown as stored.
                if (RandomEventsManager.instance.eventsToShow[0].answers[0].effects[i].type == (int)RandomEventsManager.EffectType.PRESITGE)
                {

                    NGUITools.SetActive(lable_effect[i].gameObject, false);
                    NGUITools.SetActive(icon_effect[i].gameObject, true);

                    if (int.Parse(RandomEventsManager.instance.eventsToShow[0].answers[0].effects[i].effectID[0].effect) > 0)
                    {
                        icon_effect[i].GetComponentInChildren<UILabel>().text = "+" + RandomEventsManager.instance.eventsToShow[0].answers[0].effects[i].effectID[0].effect;
                    }
                    else
                    {
                        icon_effect[i].GetComponentInChildren<UILabel>().text = RandomEventsManager.instance.eventsToShow[0].answers[0].effects[i].effectID[0].effect;
                    }

                }
                else
                {
                    NGUITools.SetActive(icon_effect[i].gameObject, false);
                    NGUITools.SetActive(lable_effect[i].gameObject, true);

                    // The no-choice key uses -1 in place of an answer index, e.g. event 12, slot 0
                    // gives EVENT_EFFECT_TEXT_12_-1_0.
                    string effectText = Language.getText("EVENT_EFFECT_TEXT_" + RandomEventsManager.instance.eventsToShow[0].id.ToString() + "_-1_" + i.ToString());
                    lable_effect[i].text = replaceWithData(effectText);
                  
                }
            }
            else
            {
                NGUITools.SetActive(lable_effect[i].gameObject, false);
                NGUITools.SetActive(icon_effect[i].gameObject, false);
            }

        }
    }

   

    /// <summary>
    /// Swaps the answer buttons for the chosen answer's text and its effects; selectedAnswer must
    /// be a valid index into the event's answers.
    /// </summary>
    void showEventResultPanel()
    {
        NGUITools.SetActive(eventAnswers, false);

        button_close.isEnabled = true;

        eventWindow.bottomAnchor.absolute = -380;
        NGUITools.SetActive(divider.gameObject,false);

        divider.SetAnchor(answer_chosen.transform);
        divider.bottomAnchor.absolute= 80;
        divider.UpdateAnchors();

        NGUITools.SetActive(eventEffects,true);
        NGUITools.SetActive(answer_chosen.gameObject, true);

        answer_chosen.gameObject.GetComponentInChildren<UILabel>().text = replaceWithData(Language.getText("EVENT_ANSWER_TEXT_" + RandomEventsManager.instance.eventsToShow[0].id.ToString() + "_" + selectedAnswer));

        for (int i = 0; i < lable_effect.Length; i++)
        {


            if (i < RandomEventsManager.instance.eventsToShow[0].answers[selectedAnswer].effects.Length)
            {
                // Prestige values are formatted the same way as in showNoChoiceEvent.
                if (RandomEventsManager.instance.eventsToShow[0].answers[selectedAnswer].effects[i].type == (int)RandomEventsManager.EffectType.PRESITGE)
                {

                    NGUITools.SetActive(lable_effect[i].gameObject, false);
                    NGUITools.SetActive(icon_effect[i].gameObject, true);


                    if (int.Parse(RandomEventsManager.instance.eventsToShow[0].answers[selectedAnswer].effects[i].effectID[0].effect) > 0)
                    {

                        icon_effect[i].GetComponentInChildren<UILabel>().text = "+" + RandomEventsManager.instance.eventsToShow[0].answers[selectedAnswer].effects[i].effectID[0].effect;
                    }
                    else
                    {

                        icon_effect[i].GetComponentInChildren<UILabel>().text = RandomEventsManager.instance.eventsToShow[0].answers[selectedAnswer].effects[i].effectID[0].effect;
                    }

                }
                else
                {
                    // Unlike the no-choice layout, a non-prestige effect with empty text hides its
                    // slot. Key example: event 12, answer 1, slot 2 gives
                    // EVENT_EFFECT_TEXT_12_1_2.
                    if (RandomEventsManager.instance.eventsToShow[0].answers[selectedAnswer].effects[i].text.Length > 0)
                    {

                        NGUITools.SetActive(icon_effect[i].gameObject, false);
                        NGUITools.SetActive(lable_effect[i].gameObject, true);

                        string effectText = Language.getText("EVENT_EFFECT_TEXT_" + RandomEventsManager.instance.eventsToShow[0].id.ToString() + "_" + selectedAnswer + "_" + i.ToString());

                        lable_effect[i].text = replaceWithData(effectText);
                    }
                    else
                    {
                        NGUITools.SetActive(lable_effect[i].gameObject, false);
                        NGUITools.SetActive(icon_effect[i].gameObject, false);
                    }
                    
                   
                }
            }
            else
            {
                NGUITools.SetActive(lable_effect[i].gameObject, false);
                NGUITools.SetActive(icon_effect[i].gameObject, false);
            }

        }
       

        NGUITools.SetActive(eventEffects, true);

        // From here OnNextClick closes the panel.
        canCloseWindow = true;
    }

    /// <summary>
    /// Replaces only the first kind of placeholder found, checked in the order [X], [ENGINEER],
    /// [BUILDING], but every occurrence of that kind. E.g. "[X] and [ENGINEER]" gets [X] replaced
    /// and keeps [ENGINEER]. The building value is looked up again as a Language key. A null text
    /// throws on Contains.
    /// </summary>
    string replaceWithData(string text)
    {
        string replaceText = text;
       
        if (text.Contains("[X]"))
        {
            replaceText = text.Replace("[X]", RandomEventsManager.instance.getGeneratedData("[X]"));
        }
        else
        if (text.Contains("[ENGINEER]"))
        {
            replaceText = text.Replace("[ENGINEER]", RandomEventsManager.instance.getGeneratedData("[ENGINEER]"));
        }
        else
        if (text.Contains("[BUILDING]"))
        {
            replaceText = text.Replace("[BUILDING]", Language.getText(RandomEventsManager.instance.getGeneratedData("[BUILDING]")));
        }
      

        return replaceText;
    }
    public void OnNextClick()
    {
        // No-choice events close at once; a choice event closes only after its result is shown,
        // otherwise the current selectedAnswer, 0 unless an answer was clicked, is submitted.
        if (currentEvent== eventPanelType.noChoice)
        {
           
            closePanel();
        }
        else if (canCloseWindow)
        {
            closePanel();
        }
        else
        {
            Debug.Log("check");
            
            RandomEventsManager.instance.SetAnswer(selectedAnswer);
            RandomEventsManager.instance.CheckEffectAnswer();
      
            showEventResultPanel();
        }

    }
    private void closePanel()
    {

        // Order matters: the panel is reset and the manager's answer and generated data are
        // cleared before it is hidden, and pauseEvent is cleared before OnClosedEventPanel runs,
        // so a re-enable triggered from there rebuilds from eventsToShow[0].
        ResetEventPanel();
        RandomEventsManager.instance.removeGeneratedData();
        NGUIManager.GetInstance().hidePanel(gameObject);
        pauseEvent = false;
        RandomEventsManager.instance.OnClosedEventPanel();
    }


    /// <summary>
    /// Trace: the first click selects answer 0 and sets clickCounter1 to 1; a second consecutive
    /// click submits it, or closes if the result is already showing. Clicking answer 2 in between
    /// resets clickCounter1 to 0.
    /// </summary>
    public void OnAnswer1Click()
    {
        
       // The selected answer's arrow is disabled and the other enabled, marking the current
       // choice.
       arrow_selected[0].isEnabled = false;
       arrow_selected[1].isEnabled = true;
        selectedAnswer = 0;
        clickCounter2 = 0;
        if (clickCounter1> 0)
        {
            if (canCloseWindow)
            {
                closePanel();
            }
            else
            {
                RandomEventsManager.instance.SetAnswer(selectedAnswer);
                RandomEventsManager.instance.CheckEffectAnswer();

                
                showEventResultPanel();
            }

            
        }
        else
        {
            clickCounter1++;
         
        }


        // Only the first answer click of an event unlocks button_close, which showChoiceEvent
        // disabled.
        if (clickedButtons == 0)
        {
            clickedButtons++;
            button_close.isEnabled = true;
        }

    }
    /// <summary>
    /// Mirror of OnAnswer1Click for answer index 1.
    /// </summary>
    public void OnAnswer2Click()
    {
        arrow_selected[1].isEnabled=false;
        arrow_selected[0].isEnabled = true;
        selectedAnswer = 1;
        clickCounter1 = 0;

        if (clickCounter2 > 0)
        {
            if (canCloseWindow)
            {
                closePanel();
            }
            else
            {
                Debug.Log("check");
                RandomEventsManager.instance.SetAnswer(selectedAnswer);
                RandomEventsManager.instance.CheckEffectAnswer();

            
                showEventResultPanel();
               
            }
            
          

        }
        else
        {
            clickCounter2++;
        }


        if (clickedButtons == 0)
        {
            button_close.isEnabled = true;
            clickedButtons++;
        }

    }

    /// <summary>
    /// Returns the widgets to their closed state: arrows enabled, manager answer set to -1, panel
    /// alpha 0, selection back to 0, and the answer, effect and chosen-answer objects hidden.
    /// </summary>
    void ResetEventPanel()
    {
        arrow_selected[1].isEnabled=true;
        arrow_selected[0].isEnabled=true;
        RandomEventsManager.instance.SetAnswer(-1);
        this.gameObject.GetComponent<UIPanel>().alpha = 0;
        if(answerClicked!=null)
        {
            answerClicked[0] = false;
            answerClicked[1] = false;
        }
        clickedButtons = 0;
        selectedAnswer = 0 ;

        eventEffects.SetActive(false);
        
        NGUITools.SetActive(eventAnswers, false);
        
        NGUITools.SetActive(answer_chosen.gameObject, false);
    }
}
