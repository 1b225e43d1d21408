// Saved on/off flag.
public enum E_Flag {
	Inactive = 0,
	Active = 1
}
