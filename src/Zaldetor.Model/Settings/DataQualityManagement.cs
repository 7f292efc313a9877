/*
 * Holds a single data quality management document reference.
 */
namespace Zaldetor.Model.Settings;

public class DataQualityManagement
{
    public string DataQualityManagementDocument { get; set; }
}
