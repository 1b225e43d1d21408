using UnityEngine;

/// <summary>
/// Artifact inventory opened from the pause menu. Cell i shows artifact i+1 when it is owned; the
/// three slots hold the equipped artifact numbers 1..20 (0 = empty), saved on Close as
/// Slot{n}_charArtifact1..3, which GameManager.CloseArtifactInven then re-reads and applies.
/// Tapping an owned cell equips it into the first empty slot; tapping a slot empties it.
/// </summary>
public class ArtifactEquipManager : MonoBehaviour
{
	/// <summary>
	/// The same object as GameManager.objArtifactPanel.
	/// </summary>
	public GameObject objPanel;
	/// <summary>
	/// Each texture sits in its own uniquely named container, which GetCurrentObject returns and
	/// ArtifactTooltip compares by name.
	/// </summary>
	public UITexture[] textureCell = new UITexture[20];
	public UITexture[] textureSlot = new UITexture[3];
	public GameObject objCursor;

	/// <summary>
	/// The cursor runs over cells 0..19, five to a row, then the slots 20..22 as a last row.
	/// </summary>
	const int CELL_COLUMNS = 5;
	const int MAX_POS = 22;

	int[] slot = new int[3];
	int posCursor = 0;

	private static ArtifactEquipManager instance;

	public static ArtifactEquipManager Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	public bool IsOpened()
	{
		return objPanel.activeSelf;
	}

	public void Open()
	{
		// Artifacts found since the last opening show up because the cells are rebuilt each time.
		InitArtifact();
		objPanel.SetActive(true);
		MoveCursor(0);
	}

	public void Close()
	{
		for (int i = 0; i < 3; i++)
		{
			EncryptedPlayerPrefs.SetInt(GameManager.Instance.saveTempString + "charArtifact" + (i + 1).ToString(), slot[i]);
		}
		objPanel.SetActive(false);
	}

	public void InitArtifact()
	{
		for (int i = 0; i < 20; i++)
		{
			if (GameManager.Instance.GetArtifactState(i + 1) == 1)
				textureCell[i].mainTexture = GameManager.Instance.artifactTexture[i] as Texture;
			else
				textureCell[i].mainTexture = null;
		}

		for (int i = 0; i < 3; i++)
		{
			slot[i] = EncryptedPlayerPrefs.GetInt(GameManager.Instance.saveTempString + "charArtifact" + (i + 1).ToString(), 0);
		}
		UpdateSlot();
	}

	/// <summary>
	/// Called with the tapped cell or slot texture (NGUI UIButtonMessage on each texture, trigger
	/// OnClick, target this object).
	/// </summary>
	public void ClickArtifact(GameObject obj)
	{
		for (int i = 0; i < 20; i++)
		{
			if (textureCell[i].gameObject == obj)
			{
				MoveCursor(i);
				Equip(i + 1);
				return;
			}
		}

		for (int i = 0; i < 3; i++)
		{
			if (textureSlot[i].gameObject == obj)
			{
				MoveCursor(20 + i);
				if (slot[i] != 0)
				{
					slot[i] = 0;
					UpdateSlot();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01", false, 0.65f);
				}
				return;
			}
		}
	}

	/// <summary>
	/// An unowned or already equipped artifact, or three full slots, change nothing.
	/// </summary>
	void Equip(int num)
	{
		if (GameManager.Instance.GetArtifactState(num) != 1)
			return;

		int empty = -1;
		for (int i = 2; i >= 0; i--)
		{
			if (slot[i] == num)
				return;
			if (slot[i] == 0)
				empty = i;
		}
		if (empty < 0)
			return;

		slot[empty] = num;
		UpdateSlot();
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01", false, 0.65f);
	}

	void UpdateSlot()
	{
		for (int i = 0; i < 3; i++)
		{
			if (slot[i] != 0)
				textureSlot[i].mainTexture = GameManager.Instance.artifactTexture[slot[i] - 1] as Texture;
			else
				textureSlot[i].mainTexture = null;
		}
	}

	public GameObject GetCurrentObject()
	{
		if (posCursor < 20)
			return textureCell[posCursor].transform.parent.gameObject;
		return textureSlot[posCursor - 20].transform.parent.gameObject;
	}

	public void UpMenu()
	{
		MoveCursor(posCursor - CELL_COLUMNS);
	}

	public void DownMenu()
	{
		MoveCursor(posCursor + CELL_COLUMNS);
	}

	public void LeftMenu()
	{
		MoveCursor(posCursor - 1);
	}

	public void RightMenu()
	{
		MoveCursor(posCursor + 1);
	}

	void MoveCursor(int pos)
	{
		if (pos < 0)
			pos = 0;
		if (pos > MAX_POS)
			pos = MAX_POS;
		posCursor = pos;
		objCursor.transform.position = GetCurrentObject().transform.position;
	}

	/// <summary>
	/// Like the option window's close button, the pad hints are the "Texture" children of the
	/// panel's buttons.
	/// </summary>
	public void SetJoyPad()
	{
		objPanel.transform.Find("CloseButton").Find("Texture").gameObject.SetActive(true);
		objPanel.transform.Find("InfoButton").Find("Texture").gameObject.SetActive(true);
	}

	public void SetKeyPad()
	{
		objPanel.transform.Find("CloseButton").Find("Texture").gameObject.SetActive(false);
		objPanel.transform.Find("InfoButton").Find("Texture").gameObject.SetActive(false);
	}
}
