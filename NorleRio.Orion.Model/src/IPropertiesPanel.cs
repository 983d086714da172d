/*
 * A panel that takes data, validates it and returns it, optionally prompting on errors.
 */
namespace NorleRio.Orion.Model
{
    public interface IPropertiesPanel
    {
        bool ValidateData(bool promptError);

        void SetData(object data);

        object GetData(bool promptError);
    }
}
