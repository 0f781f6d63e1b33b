/// <summary>
/// Plain data holder whose fields, except ext and state, start at -1.
/// </summary>
public class YongZheTaskSaveData
{
    public int[] ext;
    public int state;
    public int mapCode = -1;
    public int backtime = -1;
    public int value = -1;
    public int type = -1;
    public int copyState = -1;
}
