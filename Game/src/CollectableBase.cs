/*
 * Base component for collectables, each applying its own effect to the game logic for a site.
 */
using GalneLor;
using UnityEngine;

public abstract class CollectableBase : MonoBehaviour
{
    public abstract void Handle(GameLogicScript gameLogic, CVoronoiSite site);
}
