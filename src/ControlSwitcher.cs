/*
 * Switches the player between walking and driving. Update shows the on-screen Use button while the
 * player stands in the spawner's trigger or is driving. A Use press calls Switch, which enters the
 * car only from inside that trigger and otherwise exits. Entering hides the walking character,
 * shows the in-car model, retargets the free-look camera and shows the car marker. Exiting here
 * only reverses the animation and disables car input.
 */
using UnityEngine;

public class ControlSwitcher : MonoBehaviour
{
    public Animator anim; // Аниматор экстренного выхода из машины

    public Animation carAnimation;

    public AnimationClip carClip; // Анимация дверей и руля

    public Animation playerAnimation;
    public AnimationClip playerClip; // Анимация вылетания (прости господи) игрока

    public Button buttonUSE; // Кнопка на экране телефона

    public ThirdPersonCharacter character; // Ссылка не игрока

    public AutoCam acam;

    public FreeLookCam flcam;

    public Transform spawner; // Спавнер для восстановления игрока

    public CarSwitchUserControl carSwitchUserControl; // Класс считывает нажатие кнопки использования

    public GameObject characterModel;

    private CarController car; // Сама машина

    private CarUserControl carUserControl; // Управление машиной

    private CollisionTrigger trigger; // Триггер (в данном случае - взаимодействие с машиной стоя рядом)

    private void Start()
    {
        car = GetComponent<CarController>();

        carUserControl = car.GetComponent<CarUserControl>();

        // The Use trigger sits on the spawner, so standing at the exit spawn point counts as being
        // next to the car.
        trigger = spawner.GetComponent<CollisionTrigger>();
    }


    private void Update()
    {
        // The button is hidden first and re-enabled below, so its state is decided fresh every
        // frame.
        buttonUSE.enabled = false;
        buttonUSE.GetComponent<GUITexture>().enabled = false;

        if (trigger.check || carUserControl.enabled)
        {
            buttonUSE.enabled = true;
            buttonUSE.GetComponent<GUITexture>().enabled = true;
        }

        if (carSwitchUserControl.trigger)
        {
            Switch();
            // Clearing the flag keeps one press from calling Switch again before
            // CarSwitchUserControl samples input next.
            carSwitchUserControl.trigger = false;
        }
    }

    private void Switch()
    {
        // An active character means the player is on foot; presses away from the car do nothing.
        if (character.gameObject.activeSelf)
        {
            if (trigger.check)
            {
                EnterCar();
            }
        }
        else
        {
            ExitCar();
        }
    }

    private void ActivateAnimation(bool entering)
    {
        if (entering)
        {
            // With an Animator, both directions fire the same two triggers, so the controller
            // decides the direction. Without one, the legacy clips play forward to enter and at
            // speed -1 to exit.
            if (anim)
            {
                anim.SetTrigger("Switch");
                anim.SetTrigger("Switch2");
            }
            else
            {
                carAnimation[carClip.name].speed = 1;
                carAnimation.Play(carClip.name);
                playerAnimation[playerClip.name].speed = 1;
                playerAnimation.Play(playerClip.name);
            }
        }
        else
        {
            if (anim)
            {
                anim.SetTrigger("Switch");
                anim.SetTrigger("Switch2");
            }
            else
            {
                carAnimation[carClip.name].speed = -1;
                carAnimation.Play(carClip.name);
                playerAnimation[playerClip.name].speed = -1;
                playerAnimation.Play(playerClip.name);
            }
        }
    }

    private void EnterCar()
    {
        ActivateAnimation(true);

        characterModel.SetActive(true);
        character.gameObject.SetActive(false);

        flcam.SetTarget(car.transform);

        transform.FindChild("_Marker").gameObject.SetActive(true);

        // With an Animator, car input is not enabled here.
        if (!anim)
        {
            carUserControl.enabled = true;
        }
    }

    private void ExitCar()
    {
        ActivateAnimation(false);

        carUserControl.enabled = false;
    }
}
