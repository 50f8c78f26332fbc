/// <summary>
/// Decides what a character's death means to GamePlayManager: police and civilians fail the level.
/// </summary>
public enum CharacterTypeEnum
{
    POLICE,
    CIVILIANFEMALE,
    CIVILIANMALE,
    ENEMY
}
