// Saved flag value for on (off is saved as a plain 0).
public enum E_Flag {
	Active = 1
}
