/// <summary>
/// Each value is the name of an animation clip on the characters; CharacterBehaviour plays
/// value.ToString().
/// </summary>
public enum CharacterAnimEnum
{
    unarmed_idle_01,
    texting_while_standing,
    Girl_walk_inPlace,
    standing_death_forward_01,
    death_from_back_headshot,
    fast_run_inPlace_Girl,
    Girl_normal_run_inPlace,
    Alert_02,
    walking_inPlace,
    standard_run_inPlace,
    Suitcase_idle,
    Suitcase_walk,
    Suitcase_Run,
    Suitcase_death,
    bag_exchange,
    bage_exchange_L,
    Driving,
    DrivingDeath,
    ExitCar,
    Shoot,
    front_death,
    right_death,
    left_death,
    flying_back_death,
    falling_back_death,
    hostage_idle,
    hostage_action
}
