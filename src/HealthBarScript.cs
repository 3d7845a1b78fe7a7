/*
 * Draws a floating health bar and damage numbers for the object it sits on. Start spawns the bar
 * from a prefab and fills health, Update pins the bar to the "head" child's viewport position and
 * sizes it by remaining health, and SetDamageText lowers health and spawns one sprite per digit.
 * Reset spawns a new bar and refills health, while _DestroyBar removes it, after which Update does
 * nothing.
 */
using UnityEngine;

public class HealthBarScript : MonoBehaviour
{
	public GameObject healthBarPrefab;
	private GameObject healthBarObj;
	private float currentHealth;
	public float maxHealth;
	private int _currentHealthBarWidth;
	public GameObject[] damageText;
	public GameObject[] criticalDamageText;
	private GameObject _headObject;

	private void Start()
	{
		healthBarObj = (GameObject) Instantiate(healthBarPrefab, 
			new Vector3(transform.position.x, transform.position.y, 1), transform.rotation);
	
		currentHealth = maxHealth;
		_headObject = transform.FindChild("head").gameObject;
	}	
	
	private void Update()
	{
		// HP Bar
		if (healthBarObj == null)
		{
			return;
		}
		Vector3 rootPos = _headObject.transform.position;
		
		// GUI textures are placed in viewport space (0..1 across the screen), so the head's world
		// position is converted rather than copied.
		Vector3 vHUDPos = Camera.main.WorldToViewportPoint(rootPos);
		vHUDPos.z = 1;
		
		healthBarObj.transform.position = vHUDPos;
		
		float percentOfHealth = currentHealth / maxHealth;
		if (percentOfHealth < 0)
		{
			percentOfHealth = 0;
		}
		int nBarSize = 64;
		// Width scales with the health fraction over a 64-pixel bar, e.g. 30 of 120 HP gives 0.25
		// × 64 = 16 pixels; the left edge stays at -32, so the bar shrinks toward it.
		_currentHealthBarWidth = (int) (percentOfHealth * nBarSize); 
		healthBarObj.guiTexture.pixelInset = new Rect (-nBarSize / 2, -2, _currentHealthBarWidth, 4);
	}

	public void Reset()
	{
		healthBarObj = (GameObject) Instantiate(healthBarPrefab, 
			new Vector3(transform.position.x, transform.position.y, 1), transform.rotation);
		
		currentHealth = maxHealth;
	}
	
	public void _DestroyBar()
	{
		Destroy(healthBarObj);
	}
	
	public float _GetCurrentHP()
	{
		return currentHealth;
	}
	
	public void SetDamageText(float damage, bool critical)
	{
		currentHealth -= damage;
		if (currentHealth < 0)
		{
			currentHealth = 0;
		}
		
		// The cast truncates toward zero, so 37.8 damage shows as "37" and spawns two digit
		// objects.
		string strDamage = ((int)damage).ToString();

		Vector3 rootPos = transform.FindChild("head").position;
		Vector3 vHUDPos = Camera.main.WorldToViewportPoint(rootPos);
		vHUDPos.z = 1f;
		
		GameObject damageObj = null;
		for (int i = 0; i < strDamage.Length; i++)
		{
			// Subtracting 48 (the code of '0') turns each character into 0–9, which indexes the
			// ten-entry digit prefab arrays.
			int digit = strDamage[i] - 48;
			if (critical)
			{
				damageObj = (GameObject) Instantiate(criticalDamageText[digit], vHUDPos, transform.rotation);
			}
			else
			{
				damageObj = (GameObject) Instantiate(damageText[digit], vHUDPos, transform.rotation);
			}
		
			Rect r = damageObj.guiTexture.pixelInset;
			// Each later digit moves 25 pixels right so the number reads left to right, and all
			// digits sit 20 pixels above the head.
			r.x += i * 25;
			r.y += 20;
			damageObj.guiTexture.pixelInset = r;
		}
	
	}

}
