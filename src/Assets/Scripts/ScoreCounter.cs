/*
 * Holds one side's integer score and copies it into its text label every frame.
 */
using UnityEngine;
using TMPro;

public class ScoreCounter : MonoBehaviour
{
    public TextMeshProUGUI text;
    private int counter;


    void Start()
    {
        counter = 0;
    }

    void Update()
    {
        text.text = counter.ToString();
    }
    /// <summary>
    /// GameController calls this from its own Start.
    /// </summary>
    public void InitScore()
    {
        counter = 0;
    }
    public void IncrementScore()
    {
        counter++;
    }
    public int GetCount
    {
        get { return counter; }
    }
}
