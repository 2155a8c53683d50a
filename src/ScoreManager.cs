using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The score can go negative, since AddPoints takes signed amounts and shot costs are only skipped
/// at exactly zero.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public int currentScore;
    public Text scoreText;
	// Use this for initialization
	void Start ()
    {
        currentScore = 0;
	}
	
	// Update is called once per frame
	void Update ()
    {
        scoreText.text = "Score:" + currentScore;
	}

    public void AddPoints(int pointsToAdd) //function gives points to the player
    {
        currentScore += pointsToAdd;
    }
}
