/*
 * Spawns prisoner prefabs one at a time on a fixed delay once gameplay starts, cycling through the
 * list in order. Each spawn is registered with the game-play manager's current level script, and
 * it is started if it carries an active CharacterBehaviour. The coroutine restarts itself after
 * each spawn until SessionManager reports that the level has ended. The subscription to the start
 * event lasts only while this component is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PrisonEscapeLevel : MonoBehaviour
{
    public GamePlayManager _gpManager;
    int index;

    [Tooltip("Time Interval of prisoners generation in seconds")]
    public int _birthTimeInterval = 5;
    public List<GameObject> _prisonersArr;

    void OnEnable()
    {
        GamePlayManager.OnStartGamePlay += GamePlayManager_OnStartGamePlay;
    }

    void OnDisable()
    {
        GamePlayManager.OnStartGamePlay -= GamePlayManager_OnStartGamePlay;
    }

    void GamePlayManager_OnStartGamePlay()
    {
        // Started by name so stopPrisonerGeneration can stop it with the same string.
        StartCoroutine("GeneratePrisonerCR");
    }

    IEnumerator GeneratePrisonerCR()
    {
        // The delay comes before the spawn, so the first prisoner appears one full interval after
        // gameplay starts, e.g. 5 seconds with the default.
        yield return new WaitForSeconds(_birthTimeInterval);
        GameObject characterObj = GameObject.Instantiate(_prisonersArr[index]);
        _gpManager._currentLevelScript._characters.Add(characterObj);

        CharacterBehaviour characterBehav = characterObj.GetComponent<CharacterBehaviour>();

        if (characterBehav != null)
        {
            if (characterBehav.isActiveAndEnabled)
            {
                characterBehav.startCharacterBehaviour();
            }
        }

        // Wraps the spawn index round: with three prefabs it goes 0, 1, 2, 0, 1, ... for as long
        // as generation runs.
        index++;
        if (index == _prisonersArr.Count)
            index = 0;

        // The level-end flag is checked only after a spawn, so one more prisoner can appear after
        // the level ends before generation stops.
        if (SessionManager.LEVEL_END == true)
        {
            stopPrisonerGeneration();
        }
        else
        {
            StartCoroutine("GeneratePrisonerCR");
        }
    }

    void stopPrisonerGeneration()
    {
        StopCoroutine("GeneratePrisonerCR");
    }
}
