using DG.Tweening;
using UnityEngine;

namespace MG6and7
{
    public class AirplaneController : MonoBehaviour
    {
        public Transform[] trackLines;
        [SerializeField] private Transform cameraTran;
        [SerializeField] private ParticleSystem particlesOnWater;

        private Rigidbody rigidbody;
        private int currLine = 1;
        private float targetRotation;

        private void Awake()
        {
            rigidbody = GetComponent<Rigidbody>();
        }

        /// <summary>
        /// Переход на предедущую половную линию
        /// </summary>
        public void MoveLeft()
        {
            if (currLine == 0) return;
            currLine--;
            MoveAirplaneToCurrLine();
        }

        /// <summary>
        /// Переход на следующую половную линию
        /// </summary>
        public void MoveRight()
        {
            if (currLine == trackLines.Length - 1) return;
            currLine++;
            MoveAirplaneToCurrLine();
        }

        /// <summary>
        /// Наклонить самолет вниз
        /// </summary>
        public void TiltDown()
        {
            if (transform.localScale.y == 0.7f) return;

            transform.DOScaleY(0.7f, 1);
        }

        /// <summary>
        /// Вернуть самолет в обычное состояние
        /// </summary>
        public void TiltDefault()
        {
            if (transform.localScale.y == 1) return;

            transform.DOScaleY(1, 1);
        }

        /// <summary>
        /// Подпрыгнуть вверх (например, при столкновении с препятствиями)
        /// </summary>
        public void KnockUp()
        {
            // Middle lane index: 3 lanes give Ceil(1.5) - 1 = 1; with an even count, such as 4
            // lanes, Ceil(2) - 1 = 1, the left of the two centre lanes.
            currLine = Mathf.CeilToInt((float)trackLines.Length / 2) - 1;
            MoveAirplaneToCurrLine();

            targetRotation = 0;
            transform.localScale += Vector3.up * 0.5f;
            // The 0.5 upward scale bump is undone by TiltDefault, which eases scale y back to 1
            // over one second.
            Invoke("TiltDefault", 1.2f);
        }

        public void EnableParticlesOnWater(bool isEnable)
        {
            if (isEnable)
                particlesOnWater.Play();
            else
                particlesOnWater.Stop();
        }

        /// <summary>
        /// Перемести курпус самолета на текущую половну линию
        /// </summary>
        private void MoveAirplaneToCurrLine()
        {
            // Kill any running lane tween first so that quick presses retarget from the current x
            // instead of two tweens fighting over it.
            cameraTran.DOKill();
            cameraTran.DOMoveX(trackLines[currLine].position.x, 1.5f);
        }
    }
}
