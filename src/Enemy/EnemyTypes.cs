namespace Enemy
{
    /// <summary>
    /// The six enemy kinds; EnemySpawner loads "AI/Type_1_AI".."AI/Type_6_AI" in this order.
    /// </summary>
    public enum EnemyTypes
    {
        eET_WATCHMEN,
        eET_POLICE,
        eET_BOUNCER,
        eET_SECURITYGAURD,
        eET_THUG,
        eET_GANGSTER
    }
}
