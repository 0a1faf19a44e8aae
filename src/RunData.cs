/*
 * What one run has gathered so far: distance, time, nuts and power-ups. RunManager resets it in
 * place at the start of each run, so readers can keep the reference.
 */
public class RunData
{
    public int distance;
    public float time;
    public int nutsCollectedValue;
    public int normalNutsCollected;
    public int goldNutsCollected;
    public int roseNutsCollected;
    public int jetpacksCollected;
    public int magnetsCollected;
    public int midasCollected;
    public int helmetsCollected;
    public int slowEffectsCollected;
    public int spiderWebsHit;
    public int beehivesHit;

    public int TotalPowerUpsCollected
    {
        get { return jetpacksCollected + magnetsCollected + midasCollected + helmetsCollected + slowEffectsCollected; }
    }

    public void Reset()
    {
        distance = 0;
        time = 0f;
        nutsCollectedValue = 0;
        normalNutsCollected = 0;
        goldNutsCollected = 0;
        roseNutsCollected = 0;
        jetpacksCollected = 0;
        magnetsCollected = 0;
        midasCollected = 0;
        helmetsCollected = 0;
        slowEffectsCollected = 0;
        spiderWebsHit = 0;
        beehivesHit = 0;
    }
}
