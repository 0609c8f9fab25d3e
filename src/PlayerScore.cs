using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerScore : MonoBehaviour {

    public PlayerTestController     player;
	public int CurrentScore = 0;
    public Text score;
    public GameObject[] lives;
    Stack<GameObject> stack_lives = new Stack<GameObject>();

	// Use this for initialization
	void Start ()
	{
        // Icons are pushed in array order, so OnDeath hides the last entry of lives first.
        foreach (GameObject obj in lives)
        {
            stack_lives.Push(obj);
        }
        player.OnScoreUpdate += ScoreUpdate;
        // The player's stats may not be set yet, so they are taken from its object.
        player.GetComponent<CharacterStats>().OnDeath += OnDeath;
    }
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    void ScoreUpdate()
    {
            CurrentScore += 5000;
            // "n0" adds group separators and no decimals. For example, 15000 shows as 15,000.
            score.text = CurrentScore.ToString("n0");
    }
    
    void OnDeath()
    {
        GameObject g = stack_lives.Pop();
        g.SetActive(false);
    }
}
