/*
 * Plain non-component class; the first instance constructed becomes instance, from which
 * GameManager reads SelectedLevel.
 */
using UnityEngine;

public class MainObjectScript  {

    public static MainObjectScript instance;


    public bool loadLevel;

    public int SelectedLevel;


    public bool isRestart;

    public GameObject BGMusic;
    public MainObjectScript()
    {
        if(instance == null)
        {
            instance = this;
        }
    }
}
