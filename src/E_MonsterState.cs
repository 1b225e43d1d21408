// Monster kind passed to MonsterManager.SetData.
public enum E_MonsterState {
	Normal = 0,
	Elite = 1,
	Boss = 2
}
