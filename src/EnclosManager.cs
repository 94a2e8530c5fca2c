/*
 * Counts sheep into a pen, lighting one sprite per counted sheep and calling VictoryManager.Finish
 * once max is reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnclosManager : MonoBehaviour 
{
    public Sprite on;
    public Sprite off;
    public SpriteRenderer[] sprites;

	public Animator animator;
	public string animationToPlayWhenFull;
	public string animationToPlayWhenSheepEnter;

    [HideInInspector]
    public VictoryManager manager;

    public List<Sheep> mySheep;
    private int nbSheep;
    public int max = 10;

	void OnTriggerExit (Collider coll2)
    {
        // A sheep counts when it leaves the trigger on the far side, its z above the pen's; once
        // full, exits are ignored.
        if (coll2.tag == "Sheep")
        {
            if(nbSheep == max)
            {
                return;
            }
            SheepExit(coll2.gameObject);
        }
    }

    void SheepExit(GameObject sheep)
    {
        Sheep pSheep = sheep.GetComponent<Sheep>();

        // mySheep stops the same sheep from being counted twice when it leaves more than once.
        if (sheep.transform.position.z > transform.position.z && !mySheep.Contains(pSheep))
        {
            nbSheep++;
            mySheep.Add(pSheep);
            pSheep.st = Sheep.Statut.Enclos;

			// Layer -1 and time 0 restart the enter animation for each new sheep.
			animator.Play(animationToPlayWhenSheepEnter, -1, 0);
        }
	
		UpdateSprite();

        if (nbSheep == max)
        {
			animator.Play(animationToPlayWhenFull);
            manager.Finish();          
        }
    }

    void Start ()
    {
        LevelFinishGlobal.st.ResetLastFinish();

        // Sheep preassigned in mySheep count from the start, so 3 of max 10 light three sprites.
        nbSheep = mySheep.Count;
		UpdateSprite();
        if (manager == null)
        {
            manager = FindObjectOfType<VictoryManager>();
        }
    }

    void UpdateSprite()
    {
        for (int i = 0; i < sprites.Length; ++i)
        {
            if (i < nbSheep)
            {
                sprites[i].sprite = on;
            }
            else
            {
                sprites[i].sprite = off;
            }
        }
    }
}
