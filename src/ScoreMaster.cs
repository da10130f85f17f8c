/*
 * Tracks a level's score, coins, five collectibles and a special item, and updates the on-screen
 * counters as they arrive. setWinPopUp counts the score up on screen, lighting three stars at
 * fixed percentages of maxP, and fills in the collect total. saveGame writes the best score and
 * collected flags to PlayerPrefs under keys built from sceneName.
 */
using UnityEngine;
using System.Collections;

public class ScoreMaster : MonoBehaviour {

    //Pegamos o score final e mostramos ele na tela mais a frente. Eta.

    public string sceneName;

    /// <summary>
    /// Raised by receiveScore, and by 5000 in gotSpecialItem.
    /// </summary>
    public int score;

    public int coins;

    public bool collect1;
    public bool collect2;
    public bool collect3;
    public bool collect4;
    public bool collect5;
    public bool specialObject;

    /// <summary>
    /// Grows once per receiveCollect call, including repeated or unknown ids, and is shown as
    /// collects/5.
    /// </summary>
    public int collects;

    public GameObject endGame;

    public TextMesh coinsText;
    public TextMesh collectsText;
    public TextMesh winScore;
    public TextMesh collectScore;

    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

    public Material starFull;

    public GameObject partyStar;

    public GameObject specialItem;
    public Material specialItemOn;

    /// <summary>
    /// Score that counts as 100 percent for the stars.
    /// </summary>
    public int maxP = 20000;
    // Use this for initialization
    void Start () {

        coinsText.text = coins.ToString ();
        collectsText.text = collects.ToString () + "/5";

    }

    void Update() {

    }
    /// <summary>
    /// The counting coroutine runs over later frames, while the collect text is set at once.
    /// </summary>
    public void setWinPopUp () {
        StartCoroutine (calculatePointsDone ());
        setCollectScore ();
    }
    public IEnumerator calculatePointsDone () {
        // A zero-second wait still defers the count to a later frame.
        yield return new WaitForSeconds (0);
        int finalScore = score;

        float temp = -1;

        bool done1 = false;
        bool done2 = false;
        bool done3 = false;

        // Counts from 0 up to score inclusive; with a score of 0 only "0" is shown.
        for (int a = 0; a <= finalScore; a++) {
            winScore.text = a.ToString ();

            // Integer percent of maxP. With 20000, values 6000 to 6199 all give 30 and light
            // star1, 14000 gives 70 and 19000 gives 95. The done flags keep the particle from
            // spawning on each of those repeated values.
            int tempPer = ((a * 100) / maxP);

            switch (tempPer) {

                case 30:
                star1.renderer.material = starFull;
                if(done1 == false) {
                        Instantiate (partyStar, star1.transform.position, star1.transform.rotation);
                        done1 = true;
                }
                    break;
                case 70:
                star2.renderer.material = starFull;
                if (done2 == false) {
                    Instantiate (partyStar, star2.transform.position, star2.transform.rotation);
                    done2 = true;
                }
                    break;
                case 95:
                star3.renderer.material = starFull;
                if (done3 == false) {
                    Instantiate (partyStar, star3.transform.position, star3.transform.rotation);
                    done3 = true;
                }

                    break;
            }

            // temp starts at -1, so the first 0.01 s pause comes after 101 values and then after
            // every 100.
            temp++;
            if (temp >= 100) {
                yield return new WaitForSeconds (0.01f);
                temp = 0;
            }
        }
    }

    public void setCollectScore () {

        // Counts outside 0 to 5 leave the text unchanged.
        switch (collects) {

            case 0:
            collectScore.text = "0/5";
                break;
            case 1:
            collectScore.text = "1/5";
                break;
            case 2:
            collectScore.text = "2/5";
                break;
            case 3:
            collectScore.text = "3/5";
                break;
            case 4:
            collectScore.text = "4/5";
                break;
            case 5:
            collectScore.text = "5/5";
                break;
        }
    }
    public void receiveScore (int valor) {
        score = score + valor;
    }
    public void receiveCoins () {

        coins++;
        coinsText.text = coins.ToString ();
    }
    public void saveGame () {
        // Each scene gets its own keys, so levels keep separate records.
        string tempScoreKey = sceneName + "Score";
        string tempCollect1Key = sceneName + "Collectible1";
        string tempCollect2Key = sceneName + "Collectible2";
        string tempCollect3Key = sceneName + "Collectible3";
        string tempCollect4Key = sceneName + "Collectible4";
        string tempCollect5Key = sceneName + "Collectible5";
        string tempItemKey = sceneName + "SpecialItem";

        // A missing key reads as 0, so the first positive score is stored, and a lower score never
        // replaces the best.
        if (PlayerPrefs.GetInt (tempScoreKey) < score) {

            PlayerPrefs.SetInt (tempScoreKey, score);
        }
        // Flags are only ever set to 1, so collectibles found in any run stay recorded.
        if (collect1 == true) {
            PlayerPrefs.SetInt (tempCollect1Key, 1);
        }
        if (collect2 == true) {
            PlayerPrefs.SetInt (tempCollect2Key, 1);
        }
        if (collect3 == true) {
            PlayerPrefs.SetInt (tempCollect3Key, 1);
        }
        if (collect4 == true) {
            PlayerPrefs.SetInt (tempCollect4Key, 1);
        }
        if (collect5 == true) {
            PlayerPrefs.SetInt (tempCollect5Key, 1);
        }
        if (specialObject == true) {
            PlayerPrefs.SetInt (tempItemKey, 1);
        }
    } 

    public void receiveCollect (int id) {
        // Ids 1 to 5 set the matching flag; any other id sets none but is still counted below.
        switch (id) {

            case 1:
            collect1 = true;
                break;
            case 2:
            collect2 = true;
                break;
            case 3:
            collect3 = true;
                break;
            case 4:
            collect4 = true;
                break;
            case 5:
            collect5 = true;
                break;
        }

        collects++;
        collectsText.text = collects.ToString () + "/5";
    }

    /// <summary>
    /// Each call adds another 5000 to score.
    /// </summary>
    public void gotSpecialItem () {

        specialItem.renderer.material = specialItemOn;
        specialObject = true;

        score = score + 5000;

    }

}
