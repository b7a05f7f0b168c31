/*
 * Shows an integer health value on a UI Slider; SetMaxHealth sets the range and fills the bar.
 */
using UnityEngine;
using UnityEngine.UI;


public class HealthBar : MonoBehaviour
{
    public Slider slider;

    

    public void SetMaxHealth(int health){
        
        slider.maxValue = health;
        slider.value = health;
    }

    public void SetHealth(int health){
        slider.value = health;
    }
}
