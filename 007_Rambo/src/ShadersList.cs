namespace Rambo
{
    using UnityEngine;

    /// <summary>
    /// Компонент для хранения шейдеров, которые надо включить в сборку игры
    /// Добавить компонент на сцену
    /// </summary>
    public class ShadersList : MonoBehaviour
    {
        /// <summary>
        /// Перечень шейдеров
        /// В префабе grayscale-эффекта нет ссылок на этот шейдер,
        /// поэтому его нужно уклоть а так же положить на сцену и вписат сюда
        /// </summary>
        [SerializeField] private Shader[] _list;
    }
}
