/*
 * Pages through GameState.newsResearches one entry at a time, filling the END_RESEARCH text's [X],
 * [A], [B] and [C] placeholders with the research's name, engineer count, time and cost. next and
 * back move the index and re-run OnEnable to redraw. Disabling the panel clears the list and
 * resets the index to the first entry.
 */
using UnityEngine;

public class NGUINews_manager : MonoBehaviour {

    [SerializeField]
    private UILabel label;

    [SerializeField]
    private UILabel labelTitle;

    [SerializeField]
    private UIButton buttonNext;

    [SerializeField]
    private UIButton buttonBack;

    private int counter = 0;

    /// <summary>
    /// Reads newsResearches[counter], so the list must hold at least one entry whenever the panel
    /// is enabled.
    /// </summary>
    void OnEnable()
    {
        string notice = Language.getText("END_RESEARCH");
        labelTitle.text = Language.getText(GameState.instance.newsResearches[counter].name);
        if(notice.Contains("[X]")){
            notice = notice.Replace("[X]", Language.getText(GameState.instance.newsResearches[counter].name));
        }
        if(notice.Contains("[A]")){
            notice = notice.Replace("[A]", GameState.instance.newsResearches[counter].engineersCount.ToString());
        }
        if(notice.Contains("[B]")){
            notice = notice.Replace("[B]", GameState.instance.newsResearches[counter].researchTime.ToString());
        }
        if(notice.Contains("[C]")){
            notice = notice.Replace("[C]", GameState.instance.newsResearches[counter].cost.ToString());
        }

        label.text = notice;

        // With 3 entries, Next is enabled at counter 0 and 1 and disabled at 2; Back is enabled at
        // any counter above 0.
        if(GameState.instance.newsResearches.Count-1 > counter){
            buttonNext.isEnabled = true;
        }
        else{
            buttonNext.isEnabled = false;
        }

        if(counter > 0){
            buttonBack.isEnabled = true;
        }
        else{
            buttonBack.isEnabled = false;
        }
    }

    public void next(){
        if(GameState.instance.newsResearches.Count-1 > counter){
            counter ++;
            OnEnable();
        }
    }

    public void back(){
        if(counter > 0){
            counter --;
            OnEnable();
        }
    }

    void OnDisable(){
        GameState.instance.newsResearches.Clear();
        counter = 0;
        GameState.instance.resetNews();
    }
}
