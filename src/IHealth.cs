/*
 * Contract for healing, taking damage, and looking up a hit object's damage zone.
 */
using UnityEngine;

public interface IHealth {

    HealthZoneDamage GetHealthDamageZone(GameObject hitLocation = null);
    void AddHealth(float addHealth);
    void DoDamage(float damage);
    void DoDamage(HealthZoneDamage damage);

}
