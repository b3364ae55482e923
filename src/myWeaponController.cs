/*
 * Swaps between equipped and unequipped model objects for the AK and the DE. Each Equip or UnEquip
 * method activates one object of the pair and deactivates the other. The bullet spawn methods have
 * empty bodies.
 */
using UnityEngine;

public class myWeaponController : MonoBehaviour {

	public Animator anim;
	private bool equiped;

	
	public GameObject AK_Equiped;
	public GameObject AK_UnEquiped;
	public GameObject DE_Equiped;
	public GameObject DE_UnEquiped;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	public void EquipDE (){
		DE_Equiped.SetActive(true);
		DE_UnEquiped.SetActive(false);
	}
	
	public void UnEquipdDE (){
		DE_Equiped.SetActive(false);
		DE_UnEquiped.SetActive(true);
	}
	
	
	public void EquipAK (){
		AK_Equiped.SetActive(true);
		AK_UnEquiped.SetActive(false);
	}
	
	public void UnEquipAK (){
		AK_Equiped.SetActive(false);
		AK_UnEquiped.SetActive(true);
	}

	public void SpawnAKBullet (){
	}
	
	public void SpawnDEBullet (){
	}
	
	
}
