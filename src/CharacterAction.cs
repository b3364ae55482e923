/*
 * Pairs an animator Bool parameter name and a state name with the on/off flag that callers compare
 * before calling SetBool. ShootController and WeaponController keep one of these per action, and
 * the normalized start and end times are plain stored values.
 */
using UnityEngine;

public class CharacterAction
{
    bool _activate;

    float _startTimeNormalized;
    float _endTimeNormalized;
    string _parameterName;
    string _infoName;

    public bool Activate
    {
        get { return _activate; }
        set { _activate = value; }
    }

    public float StartTimeNormalized
    {
        get { return _startTimeNormalized; }
        set { _startTimeNormalized = value; }
    }

    public float EndTimeNormalized
    {
        get { return _endTimeNormalized; }
        set { _endTimeNormalized = value; }
    }

    public string ParameterName
    {
        get { return _parameterName; }
        set { _parameterName = value; }
    }

    public string InfoName
    {
        get { return _infoName; }
        set { _infoName = value; }
    }
}
