namespace Enemy
{
    /// <summary>
    /// EnemyAI's state machine keys (cast to uint); each state object reports its value as stateID.
    /// </summary>
    public enum EnemyStates
    {
        eS_LocoMotion,
        eS_Chase,
        eS_Combat,
        eS_GetHit
    }
}
