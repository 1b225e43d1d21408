// Per-slot run statistics shown on the result screen.
public class ResultData {
	public int deathCount;
	public long goldAmount;
	public int maxKill;
	public int killTotal;
	public int saveKingdom;
	public float playTime;
}
