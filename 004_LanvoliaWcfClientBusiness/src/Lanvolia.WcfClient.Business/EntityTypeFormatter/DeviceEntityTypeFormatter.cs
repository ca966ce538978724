/*
 * Turns a Device into labels for a details entry. Its icon prefix and caption are chosen by
 * KindOfDevice. The remaining labels come from the device's Lanvolia id, manufacturer, article
 * number and article type, each paired with a fixed tooltip key.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;

namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class DeviceEntityTypeFormatter : SpecificEntityTypeFormatter<Device>
    {
        public DeviceEntityTypeFormatter(IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(Device entity)
        {
            var deviceStatusIconAddOn = string.Empty;
            var device = string.Empty;
            var standard = string.Empty;
            var denomination = string.Empty;
            var technicalDescription = string.Empty;

            // Kinds not listed keep every string empty, so the icon key is just the status text
            // and the caption is empty.
            switch (entity.KindOfDevice)
            {
                case KindOfDevice.Device:
                    deviceStatusIconAddOn = "DeviceStatus_";
                    device = "LID_Device";
                    break;
                case KindOfDevice.DeviceGroup:
                    deviceStatusIconAddOn = "DeviceStatus_";
                    device = "LID_DeviceGroup";
                    break;
                case KindOfDevice.UniversalApproval:
                    deviceStatusIconAddOn = "TypeDatasetStatus";
                    device = "LID_UniversalApproval";
                    standard = entity.Standard;
                    // Only a universal approval fills standard and denomination. The cast relies
                    // on the kind matching the runtime type and throws InvalidCastException if it
                    // does not.
                    denomination = ((UniversalApproval)entity).Denomination;
                    break;

            }
            // Icon keys are built by concatenation. For example, kind Device with a status whose
            // text is X gives "DeviceStatus_X", and a ManufacturerRanking of 2 gives
            // "ManufacturerRanking2".
            return new FormattedEntityDetails
            {
                Label1IconKey = deviceStatusIconAddOn + entity.DeviceStatus,
                Label1Text = device,
                Label2Text = entity.LanvoliaId,
                Label3IconKey = "ManufacturerRanking" + entity.ManufacturerRanking,
                Label3Text = entity.ManufacturerName,
                Label4Text = entity.ArticleNumber,
                Label5Text = entity.ArticleType,
                Label6Text = standard,
                Label7Text = denomination,
                Label8Text = technicalDescription,
                Label3ToolTip = "TooltipText_ManufacturerName",
                Label4ToolTip = "TooltipText_OrderNumber",
                Label5ToolTip = "TooltipText_ArticleType",
                Label6ToolTip = "TooltipText_Standard",
                Label7ToolTip = "TooltipText_Denomination",
                Label8ToolTip = "TooltipText_TechnicalDescription",
            };
        }
    }
}
