/*
 * Defines the contract between a property page and its container. The container provides the
 * element, switches pages, brackets programmatic updates with Begin/EndSettingData, which
 * IsInSettingData reports, and enables tabs by form type. Each page is given the element and
 * container, then sets, gets and validates data.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;

#pragma warning disable 1591

namespace NorleRio.Orion.UIMessageEditor
{
    public interface IElementPropertyChild
    {
        void Initialize(ElementModel element, IElementPropertyContainer container);
        void SetData();
        bool GetData();
        bool ValidateUIData(bool promptError);
    }

    public interface IElementPropertyContainer
    {
        ElementModel GetElement();
        void SelectPropertyPage(IElementPropertyChild page);
        bool IsInSettingData();
        void BeginSettingData();
        void EndSettingData();
        void EnableTab(System.Type childFormType, bool Enabled);
    }
}
#pragma warning restore 1591
