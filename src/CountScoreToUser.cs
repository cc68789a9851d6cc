/*
 * Eases ShownScore toward Scored each frame and shows it, rounded, in the Text on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountScoreToUser : MonoBehaviour
{
    public float Scored;
    public float ShownScore;
   float timedelta;
    Text score_t;
    void Start()
    {

        // Sampled only once, so the easing fraction per frame stays fixed for the component's
        // life.
        timedelta = Time.deltaTime;
        score_t = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        ShownScore = Mathf.LerpUnclamped(ShownScore, Scored, timedelta * 3.5f);
        print("LERPED");
        score_t.text = string.Empty + Mathf.RoundToInt(ShownScore);
    }
}
