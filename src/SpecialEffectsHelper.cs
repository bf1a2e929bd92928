/*
 * Shared spawner for hit particles and dropped items, reached through the static Instance. Effects
 * are picked from the effects array by index, and item pickups are placed at the given x and z
 * with a height of 0.4.
 */
using UnityEngine;

public class SpecialEffectsHelper : MonoBehaviour {

    public static SpecialEffectsHelper Instance;

    public ParticleSystem[] effects;

    public GameObject coin;
    public GameObject health;
    public GameObject mana;
    public GameObject weapon; 

    void Awake(){

        // Only the first instance is stored; later ones leave Instance unchanged and remain in the
        // scene.
        if (Instance != null){
        }
        else{
            Instance = this;
        }
    }
  
    public void HitEffect(int type, Vector3 position, Quaternion rotation){ 
        instantiate (effects[type],position, rotation); 
    }
    public void DustEffect(Vector3 position, Quaternion rotation){  
        instantiate (effects[effects.Length-1],position, rotation); 
    }

    public void GenRandomEffect(GameObject enemy){
        // The upper bound is exclusive, so with 8 effects the random index is 0 to 3 and the last
        // four entries are never picked here.
        int type = Random.Range (0, effects.Length - 4);
        HitEffect (type, enemy.transform.position, enemy.transform.rotation);
    }

    public void GenSwordSkillEffect(GameObject enemy){
        // Uses the second-to-last effect; the last one is kept for DustEffect.
        HitEffect (effects.Length - 2, enemy.transform.position, enemy.transform.rotation);
    }

    public void GenCoin(Vector3 position){
        Vector3 itemDropPos = new Vector3(position.x, 0.4f, position.z);
        Instantiate(coin, itemDropPos, Quaternion.identity);
    }

    public void GenWeapon(Vector3 position){

        Vector3 itemDropPos = new Vector3(position.x, 0.4f, position.z);
        Instantiate(weapon, itemDropPos, Quaternion.identity);

    }

    public void GenHealth(Vector3 position){
        Vector3 itemDropPos = new Vector3(position.x, 0.4f, position.z);
        Instantiate(health, itemDropPos, Quaternion.identity);
    }

    public void GenMana(Vector3 position){
        Vector3 itemDropPos = new Vector3(position.x, 0.4f, position.z);
        Instantiate(mana, itemDropPos , Quaternion.identity);
    }

    ParticleSystem instantiate(ParticleSystem prefab, Vector3 position, Quaternion rotation){

        // z is forced to 0, and the copy is drawn on the Effect sorting layer.
        ParticleSystem newParticleSystem = Instantiate(
            prefab,
            new Vector3(position.x, position.y, 0),
            rotation
        );

        // Make sure it will be destroyed
        newParticleSystem.GetComponent<Renderer>().sortingLayerName = "Effect";
        // The delay equals the particle's start lifetime, so a 1.5 s lifetime removes the object
        // after 1.5 s.
        Destroy(
            newParticleSystem.gameObject,
            newParticleSystem.startLifetime
        );

        return newParticleSystem;
    }
  
}
