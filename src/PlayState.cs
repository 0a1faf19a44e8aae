/*
 * Base for in-game states, fetching the GameScene singleton on first access and caching it.
 */
using ObleDor.Core.Data;

public class PlayState : State
{
    public GameScene GameScene
    {
        get
        {
            if (null == this.gameScene)
            {
                this.gameScene = Singleton<GameScene>.Instance;
            }
            return this.gameScene;
        }
    }

    private GameScene gameScene;
}
