/*
 * Holds a level's characters and spline movers and starts, alerts, stops or slows them as a group.
 * startGame starts each active character and each enabled mover, then alerts everyone if the level
 * begins already alerted. Once SlowDownEnvironment sets isSlowMotion, alertAllcharacters returns
 * at once, so slowed characters are not alerted afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using SWS;

public class LevelScript : MonoBehaviour
{
    public List<GameObject> _characters;
    public List<splineMove> _sMs;

    [HideInInspector]
    public int killCount;
    public bool isDay;
    public bool isHostageLevel;
    public bool isAlerted;
    public bool isSlowMotion;

    public void startGame()
    {
        foreach (var _character in _characters)
        {
            var t = _character.GetComponent<CharacterBehaviour>();
            // Entries without a CharacterBehaviour, or with a disabled one, are skipped instead of
            // failing.
            if (t != null && t.isActiveAndEnabled) {
                t.startCharacterBehaviour ();
            }
        }

        foreach (var _sM in _sMs)
        {
            if (_sM.enabled)
            {
                _sM.StartMove ();
            }
        }

        if (isAlerted) {
            alertAllcharacters ();
        }
    }

    public void alertAllcharacters()
    {
        if (isSlowMotion)
            return;


        foreach (var _character in _characters) {
            // Tests the entry itself, using Unity's destroyed-object comparison, so destroyed
            // characters left in the list are skipped.
            if (_character)
            {
                var t = _character.GetComponent<CommonCharacterBehaviour>();
                if (t != null && t.isActiveAndEnabled) {
                    t.onAlert();
                }
            }
        }
    }

    public void stopsMs()
    {
        foreach (var _sM in _sMs) {
            if (_sM.enabled) {
                _sM.Stop ();
            }
        }
    }

    public void SlowDownEnvironment()
    {
        isSlowMotion = true;
        for (int i = 0; i < _characters.Count; i++) {
            if (_characters[i] && _characters[i].GetComponent<CharacterBehaviour>()) {
                var t = _characters[i].GetComponent<CharacterBehaviour>();
                if (t != null && t.isActiveAndEnabled) {
                    t.SlowDown();
                }
            }
        }

        foreach (var _sM in _sMs) {
            if (_sM.enabled) {
                // Pauses each enabled mover instead of stopping it as stopsMs does.
                _sM.Pause (0f);
            }
        }
    }
}
