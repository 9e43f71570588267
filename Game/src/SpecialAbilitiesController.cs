/*
 * Runs the lightning ability and the crystal balance that pays for it. Crystals are stored in
 * GameDataController. Every change goes through SetCrystals, which writes the new total there and
 * then reads it back into _crystals and the counter text. A drag on a skill button starts only
 * when enough crystals are held and the reload timer is idle. Dropping it at a point where at
 * least one enemy exists spawns lightning aimed at the nearest enemy, charges the price and starts
 * the reload countdown that Update runs down. Crystals also come from collected drop items, kills
 * and surviving waves.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialAbilitiesController : MonoBehaviour, IDropItemDelegate, IDragButtonsDelegate
{
	private void Start()
	{
		// The price is set before anything reads it. Drop items and wave bonuses award _skillPrice
		// crystals, so each pays exactly one lightning's cost.
		SetLightningPrice(Constants.LIGHTNING_ABILITY_PRICE);
		SetLightningDamage(c_DefaultLightningDamage);
		_skillReload = c_DefaultSkillReload;
		// By default an ability drag switches off the camera drag; the setter can replace that
		// script later. DraggedButtonStarted uses it, so it must be set before any drag.
		SetObjectToDisableWhileDraggingAbility(_moveByDragCamera);
		// Each skill button must carry a DragButton, which reports its drag events back here.
		foreach (var button in _skillsButtons)
			button.GetComponent<DragButton>().Delegate = this;
		SyncCrystals();
		// Zero clears the countdown text and shows the price marker, so the ability starts out
		// ready.
		SetTimer(0f);
	}

	private void Update()
	{
		// The countdown runs only while it is positive, and SetTimer clamps it at zero, so it
		// stops there.
		if (_lightningTimer > 0f)
			SetTimer(_lightningTimer - Time.deltaTime);
	}

	public void SetLightningDamage(float damage)
	{
		_lightningDamage = damage;
	}

	public void SetLightningPrice(int price)
	{
		_skillPrice = price;
	}

	public void TryDropChanceAndDropItem(Vector3 position)
	{
		// Random.value lies in 0..1, so about one call in ten spawns a drop item.
		if (Random.value < 0.1f)
			DropItem(position);
	}

	private void DropItem(Vector3 position)
	{
		// The spawned item gets this controller as its Delegate, the IDropItemDelegate this class
		// implements.
		Instantiate(_itemPrefabToDrop, position, Quaternion.identity).GetComponent<DropItemController>().Delegate = this;
	}

	public void ItemCollected()
	{
		AddCrystals(_skillPrice);
	}

	public void AddCrystals(int count)
	{
		SetCrystals(_crystals + count);
	}

	/// <summary>
	/// Crystals pay for abilities; the lightning price is set through SetLightningPrice.
	/// </summary>
	public void SpendCrystals(int count)
	{
		// There is no balance check here; the drop path has already compared _crystals with the
		// price before it calls this.
		SetCrystals(_crystals - count);
	}

	private void SetCrystals(int count)
	{
		// Reading the value back after the write means _crystals and the counter show what
		// GameDataController holds.
		GameDataController.Instance.SetCrystals(count);
		SyncCrystals();
	}

	private void SyncCrystals()
	{
		_crystals = GameDataController.Instance.GetCrystals();
		UpdateCounterText(_crystals);
	}

	private void UpdateCounterText(int count)
	{
		_crystalsCounterText.text = count.ToString();
	}

	public void SetObjectToDisableWhileDraggingAbility(MonoBehaviour scriptToDisableWhileDraggingAbility)
	{
		_scriptToDisableWhileDraggingAbility = scriptToDisableWhileDraggingAbility;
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
		_lightningTimer = Mathf.Max(newTime, 0f);
		// Whole seconds are shown rounded up: 39.2 seconds left shows 40, and zero shows an empty
		// string.
		_lightningTimerText.text = _lightningTimer > 0f ? Mathf.CeilToInt(_lightningTimer).ToString() : "";
		// The price marker is visible only while the ability is off cooldown.
		_lightningPrice.SetActive(_lightningTimer <= 0f);
	}

	private void CreateLightning(Vector3 position)
	{
		var lightning = Instantiate(_lightningPrefab, position, Quaternion.identity).GetComponent<Lightning>();
		lightning.Damage = _lightningDamage;
		lightning.SetTarget(FindNearlestTarget(position), position);
	}

	/// <summary>
	/// Scans every active EnemyController and keeps the closest one by 2D distance, so z is
	/// ignored. Returns null when there are no enemies.
	/// </summary>
	private Transform FindNearlestTarget(Vector2 position)
	{
		Transform nearest = null;
		foreach (var enemy in FindObjectsOfType<EnemyController>())
		{
			// The first enemy seeds the search, and a later one replaces it only when it is
			// strictly closer, so on a tie the earlier one stays.
			if (nearest == null || Vector2.Distance(enemy.transform.position, position) < Vector2.Distance(nearest.position, position))
				nearest = enemy.transform;
		}
		return nearest;
	}

	/// <summary>
	/// Called while an ability is dragged, to move the lightning cursor.
	/// </summary>
	public void DragMovedTo(Vector2 position)
	{
		_lightningCursour.SetActive(true);
		// The cursor is put at z 0 whatever z the caller passed.
		_lightningCursour.transform.position = new Vector3(position.x, position.y, 0f);
	}

	public bool DraggedButtonStarted(int number, Vector3 position)
	{
		// Refuses the drag when crystals fall short of the price or the reload is still running.
		if (_crystals < _skillPrice || _lightningTimer > 0f)
			return false;
		_currentAbility = number;
		// The camera drag is switched back on in DraggedButtonStopped, so every started drag needs
		// a matching stop.
		_scriptToDisableWhileDraggingAbility.enabled = false;
		// Starting a drag also places the cursor at the start position.
		return DraggedButtonMoved(number, position);
	}

	public bool DraggedButtonMoved(int number, Vector3 position)
	{
		DragMovedTo(position);
		return true;
	}

	public bool DraggedButtonDropped(int number, Vector3 position)
	{
		// The checks are repeated at drop time. With no enemy in the scene nothing is spent and no
		// cooldown starts.
		if (_crystals < _skillPrice || _lightningTimer > 0f || FindNearlestTarget(position) == null)
			return false;
		CreateLightning(position);
		SpendCrystals(_skillPrice);
		// The reload is 40 seconds unless _skillReload has been changed.
		SetTimer(_skillReload);
		return true;
	}

	public void DraggedButtonStopped(int number)
	{
		_lightningCursour.SetActive(false);
		_scriptToDisableWhileDraggingAbility.enabled = true;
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
		AddCrystals(charges);
	}

	public void AddWaveSurviveBonusChargesAndUpdateUI()
	{
		AddCrystals(_skillPrice);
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

	/// <summary>
	/// The local copy of the balance, refreshed from GameDataController by SyncCrystals.
	/// </summary>
	private int _crystals;

	private float _lightningDamage;

	/// <summary>
	/// Seconds left until the ability can be used again; 0 means ready.
	/// </summary>
	private float _lightningTimer;

	private int _skillPrice;

	private bool _magicUnlocked;

	/// <summary>
	/// Default reload time for abilities, in seconds.
	/// </summary>
	private const float c_DefaultSkillReload = 40f;

	/// <summary>
	/// Damage given to each spawned lightning unless SetLightningDamage changes it.
	/// </summary>
	private const float c_DefaultLightningDamage = 100f;

	private float _skillReload;
}
