/*
 * Collectable that passes its configured AoT effect and the site to the game logic.
 */
using GalneLor;

class GemInfluence : CollectableBase
{
    public AoT m_AOT;
    public override void Handle(GameLogicScript gameLogic, CVoronoiSite site)
    {
        gameLogic.AddAoT(m_AOT, site);
    }
}
