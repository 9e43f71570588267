using UnityEngine;
using UnityEngine.UI;

public class SpecialAbilitiesController : MonoBehaviour, IDropItemDelegate, IDragButtonsDelegate
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetLightningDamage(float damage)
	{
	}

	public void SetLightningPrice(int price)
	{
	}

	public void TryDropChanceAndDropItem(Vector3 position)
	{
	}

	private void DropItem(Vector3 position)
	{
	}

	public void ItemCollected()
	{
	}

	public void AddCrystals(int count)
	{
	}

	/// <summary>
	/// Crystals pay for abilities; the lightning price is set through SetLightningPrice.
	/// </summary>
	public void SpendCrystals(int count)
	{
	}

	private void SetCrystals(int count)
	{
	}

	private void SyncCrystals()
	{
	}

	private void UpdateCounterText(int count)
	{
	}

	public void SetObjectToDisableWhileDraggingAbility(MonoBehaviour scriptToDisableWhileDraggingAbility)
	{
	}

	public void ButtonSelected(int number)
	{
	}

	private bool IsPointerOverUIObject()
	{
		return false;
	}

	public void ButtonDeselected(int number)
	{
	}

	private void SetTimer(float newTime)
	{
	}

	private void CreateLightning(Vector3 position)
	{
	}

	private Transform FindNearlestTarget(Vector2 position)
	{
		return null;
	}

	/// <summary>
	/// Called while an ability is dragged, to move the lightning cursor.
	/// </summary>
	public void DragMovedTo(Vector2 position)
	{
	}

	public bool DraggedButtonStarted(int number, Vector3 position)
	{
		return false;
	}

	public bool DraggedButtonMoved(int number, Vector3 position)
	{
		return false;
	}

	public bool DraggedButtonDropped(int number, Vector3 position)
	{
		return false;
	}

	public void DraggedButtonStopped(int number)
	{
	}

	public void SetTowers(TowersKeeper towersKeeper)
	{
		this._towersKeeper = towersKeeper;
	}

	public void SetGameDelegate(GameController gameDelegate)
	{
		this._gameDelegate = gameDelegate;
	}

	public void AddKillChargesAndUpdateUI(int charges)
	{
	}

	public void AddWaveSurviveBonusChargesAndUpdateUI()
	{
	}

	private TowersKeeper _towersKeeper;

	private GameController _gameDelegate;

	[SerializeField]
	private GameObject _itemPrefabToDrop;

	[SerializeField]
	private Text _crystalsCounterText;

	[SerializeField]
	private GameObject[] _skillsButtons;

	[SerializeField]
	private MoveByDrag _moveByDragCamera;

	[SerializeField]
	private GameObject _lightningPrefab;

	[SerializeField]
	private GameObject _lightningCursour;

	[SerializeField]
	private Text _lightningTimerText;

	[SerializeField]
	private GameObject _lightningPrice;

	[SerializeField]
	private GameObject _buyCrystalsButton;

	[SerializeField]
	private Animator _bottomPanelAnimator;

	[SerializeField]
	private Animator _cancelActionPanelAnimator;

	/// <summary>
	/// Disabled during an ability drag so the camera drag does not move at the same time.
	/// </summary>
	private MonoBehaviour _scriptToDisableWhileDraggingAbility;

	private int _currentAbility;

	private int _crystals;

	private float _lightningDamage;

	private float _lightningTimer;

	private int _skillPrice;

	private bool _magicUnlocked;

	/// <summary>
	/// Default reload time for abilities, in seconds.
	/// </summary>
	private const float c_DefaultSkillReload = 40f;

	private float _skillReload;
}
