using UnityEngine;

public class SceneMaster : MonoBehaviour {

	public enum Characters {
		Astronaut_Female,
		Astronaut_Male,
		Ninja_Female,
		Samurai_Male,
		Pirate_Famale,
		Pirate_Male
	}

	//personagens do estagio (masculino e feminino)
	public Characters maleCharacter = Characters.Samurai_Male;
	public Characters femaleCharacter = Characters.Ninja_Female;

	//modelos filhos do Player, e as armas de cada um
	public GameObject maleModel, femaleModel;
	public GameObject maleMeleeWeapon, maleRangedWeapon;
	public GameObject femaleMeleeWeapon, femaleRangedWeapon;

	public Characters playerModel;
	private GameObject meleeWeapon, rangedWeapon;

	// Escolhe o personagem pelo PlayerSex salvo no lobby, antes do Start do Player
	void Awake () {
		bool female = PlayerPrefs.GetInt("PlayerSex") == 1;
		playerModel = female ? femaleCharacter : maleCharacter;
		meleeWeapon = female ? femaleMeleeWeapon : maleMeleeWeapon;
		rangedWeapon = female ? femaleRangedWeapon : maleRangedWeapon;

		GameObject player = maleModel.transform.parent.gameObject;
		DestroyImmediate(female ? maleModel : femaleModel);
		player.SendMessage("UpdateModel");
	}

	public GameObject GetMeleeWeapon () {
		return meleeWeapon;
	}

	public GameObject GetRangedWeapon () {
		return rangedWeapon;
	}
}
