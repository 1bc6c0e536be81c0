using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(Button))]
public class PauseButton : ButtonClickHandler
{
    public RectTransform panel;// Рект Трансформ нашей панели
    public GameObject blocker;// Наш блокер. Блокер устанавливается один раз поверх всех UI элементов. 

    public float animDuration;// Длительность анимации
    private bool isPaused;// Флаг состояние паузы игры
    private bool panel_shown;// Флаг демонстрации панели

    // При включении объекта выполняем начальные функции
    public void OnEnable()
    {
        // Starts hidden with no tween and no pause toggle, so isPaused is left untouched on
        // enable.
        ShowPannel(false, false);
        CanvasBlocker.OnClick += OnBlockerClick;
    }
    // при отключении объекта выполняем необходимые функции
    public void OnDisable()
    {
        CanvasBlocker.OnClick -= OnBlockerClick;
        // Leaving the scene (a restart) while paused resumes time and sound.
        if (isPaused) PauseToggle();
    }

    void OnBlockerClick()
    {
        // A click on the blocker closes the panel through the tweened path, which also unpauses.
        ShowPannel(false, true);
        
    }
    // Эта функция будет подписана на клик по кнопке.
    public void OpenPanel()
    {
        // The button alternates between opening and closing.
        ShowPannel(!panel_shown);
    }

    //Открывает(закрывает) панель.
    private void ShowPannel(bool param, bool use_tween = true)
    {
        
        panel_shown = param;
        
        // Order matters because tweens follow Time.timeScale. When opening, objects appear first
        // and pause waits until the scale-up completes. When closing, time resumes first so the
        // scale-down can run, and objects hide only after it ends.
        if (use_tween)
        {
            if (panel_shown)
            {
                ActivatePanelObjects(panel_shown);
            }else
            {
                PauseToggle();
            }
            panel.DOScale(panel_shown ? 1 : 0, animDuration).SetEase(Ease.InCubic).OnComplete(()=>{
                if (!panel_shown)
                {
                    ActivatePanelObjects(panel_shown);
                }else
                {
                    PauseToggle();
                }
            });
        }
        else
        {
            //Если панель открыта, то выполняем полное отображение, если закрыта - полное скрытие.
            panel.localScale = panel_shown ? Vector3.one : Vector3.zero;
            ActivatePanelObjects(panel_shown);
        }
    }

    void ActivatePanelObjects(bool param)
    {
        panel.gameObject.SetActive(param);
        blocker.SetActive(param);
    }
    //Установка состояния паузы.
    public void PauseToggle()
    {
        // Each call flips the state. The tweened path calls it exactly once on open and once on
        // close, so extra calls elsewhere invert the pause.
        isPaused = !isPaused;

        if(isPaused)
        {
            Time.timeScale = 0.0f;
            AudioController.Pause(isPaused);
        }
        else
        {
            Time.timeScale = 1.0f;  // Ставим нормальное отображение времени.
            AudioController.Pause(isPaused);
        }
    }
}
