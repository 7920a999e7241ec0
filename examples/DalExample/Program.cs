// Example of the data-access layer (004): runs through DaoFactory the jobs that no program of the
// project reaches, one line of output per job. Argument: the root folder that holds SQL\SQL.INI.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using BelteRel.DAL;
using BelteRel.DataObjects.CRM;
using BelteRel.DataObjects.Enum;
using BelteRel.DataObjects.ProcessControl;

namespace DalExample
{
    static class Program
    {
        static void Main(string[] args)
        {
            // args[0] is the root folder holding SQL\SQL.INI; without it, args[0] throws.
            var factory = new DaoFactory(args[0]);
            Guid activityType = Guid.NewGuid(), project = Guid.NewGuid(), fieldType = Guid.NewGuid();

            // Ad-hoc SQL: the tables the DAL only reads get an activity type, a project and its detail.
            var query = factory.GetSqlQuery();
            var command = query.GetCommand();
            // One command runs the four inserts as a batch that shares the parameters added below.
            command.CommandText = "INSERT INTO Aktivitätenarten (DSN, Name) VALUES (@Type, 'Besichtigung');";
            command.CommandTextAdd("INSERT INTO projekte (DSN, Kennung, Bezeichnung) VALUES (@Project, 'PR 1', 'Neubau Seeblick');");
            command.CommandTextAdd("INSERT INTO FLDART (DSN, Kürzel, TYP, PROJEKTE, SORTIERUNG) VALUES (@FieldType, 'Bauabschnitt', 3, 1, '1');");
            command.CommandTextAdd("INSERT INTO PROJEKTEDET (DSN, PROJEKTE_DSN, FLDART_DSN, Eingabe) VALUES (@Det, @Project, @FieldType, 'Haus A')");
            command.ParametersAdd("Type", activityType);
            command.ParametersAdd("Project", SqlDbType.UniqueIdentifier, project);
            command.ParametersAdd("FieldType", SqlDbType.UniqueIdentifier, fieldType);
            // 16 is the byte size of a uniqueidentifier.
            command.ParametersAdd("Det", SqlDbType.UniqueIdentifier, 16, Guid.NewGuid());
            // The insert batch runs through GetDataTable, and its result is not used.
            query.GetDataTable(command);
            // The command is reused for the select, so Type is added again for it.
            command.Clear();
            command.CommandText = "SELECT Name, (SELECT COUNT(*) FROM projekte) AS Projects FROM Aktivitätenarten WHERE DSN = @Type";
            command.ParametersAdd("Type", activityType);
            var row = query.GetDataTable(command).Rows[0];
            Console.WriteLine("Ad-hoc SQL: activity type '" + row["Name"] + "', " + row["Projects"] + " project(s) in the database");

            // Activities with their characteristics, stored by the activity and by the link-table DAO.
            var characteristics = factory.GetCharacteristicDao();
            // Save returns the stored characteristic, whose DSN the link below needs.
            var important = characteristics.Save(new Characteristic { Name = "Wichtig", IsActive = true, IsAvailableForAktivities = true });
            var callBack = characteristics.Save(new Characteristic { Name = "Rückruf", IsActive = true, IsAvailableForAktivities = true });
            var activities = factory.GetActivityDao();
            // Wichtig goes in through the activity's own collection, and Rückruf through the link
            // DAO. Reloading the activity shows both.
            var activity = activities.Save(new Activity { ActivityTypeDSN = activityType, ProjectDSN = project, Subject = "Besichtigung Seeblick", Characteristics = { important } });
            var links = factory.GetActivityCharacteristicDao();
            links.AddCharacteristic(activity.DSN, callBack.DSN);
            activity = activities.GetById(activity.DSN);
            Console.WriteLine("Activity " + activity.Identifier.Trim() + " '" + activity.Subject + "' (" + factory.GetActivityTypeDao().GetById(activity.ActivityTypeDSN).Name
                + "): characteristics " + string.Join(", ", activity.Characteristics.Select(c => c.Name)) + "; " + links.GetByEntityId(activity.DSN).Count() + " links in AktMkm; "
                + activities.GetAllByLinkType(project, ActivityLinkType.Project, Guid.Empty, activityType).Count + " activity on the project");

            // Blobs linked to the activity.
            var blobs = factory.GetBlobDao();
            var data = Encoding.UTF8.GetBytes("Exposé Neubau Seeblick");
            blobs.Save(new Blob { FileName = "Expose.txt", FileData = data, FileSize = data.Length, FileType = AttachmentType.BlobAttachment, FileDate = DateTime.Now, LinkDsn = activity.DSN, LinkTable = "AKT" });
            // Single needs exactly one blob linked to the activity.
            var blob = blobs.GetBlobsByLinkDsn(activity.DSN).Single();
            Console.WriteLine("Blob " + blob.FileName + " (" + blob.FileType + ", " + blob.FileSize + " bytes) on the activity: '" + Encoding.UTF8.GetString(blob.FileData) + "'");
            blobs.Delete(blob);

            // Projects with their detail rows.
            var readProject = factory.GetProjectDao().GetById(project);
            var detail = factory.GetProjectDetDao().GetAllDetailsById(project, Guid.Empty).Single();
            Console.WriteLine("Project " + readProject.Id + " " + readProject.Title + ": detail Bauabschnitt = " + detail.Input
                + ", " + factory.GetProjectDetDao().GetDetByFieldTypeDsn(project, fieldType).Count + " row for the field type");

            // A business process with two steps, started on the activity, and its active step.
            var offer = new BusinessProcessStep { ActivityTypeDSN = activityType, ActivitySubject = "Exposé senden", MustBeDoneInSeconds = 86400,
                Attachments = { new BusinessProcessStepAttachment { AttachmentFileName = "Expose.pdf" } },
                WordTemplates = { new BusinessProcessStepAttachment { AttachmentFileName = "Anschreiben.dotx" } } };
            // visit names offer.DSN as parent, so offer's DSN must already be set when visit is
            // built.
            var visit = new BusinessProcessStep { ActivityTypeDSN = activityType, ActivitySubject = "Besichtigung", StepType = StepType.Decision, ParentSteps = { offer.DSN } };
            var processes = factory.GetProcessDao();
            var process = processes.Save(new BusinessProcess { BusinessProcessName = "Vermietung", StartActivityType_DSN = activityType, ProcessCharacteristics = { important }, ProcessSteps = { offer, visit } });
            process = processes.GetById(process.DSN);
            // Only visit has a parent, so the step with one parent is the second one.
            var second = process.ProcessSteps.Single(s => s.ParentSteps.Count == 1);
            Console.WriteLine("Business process " + process.BusinessProcessName + ": steps " + string.Join(", ", process.ProcessSteps.Select(s => s.ActivitySubject + " (" + s.StepType + ")"))
                + "; attachment " + processes.GetBusinessProcessStepByDsn(offer.DSN).Attachments.Single().AttachmentFileName + ", template " + processes.GetBusinessProcessStepByDsn(offer.DSN).WordTemplates.Single().AttachmentFileName
                + "; " + process.ProcessCharacteristics.Single().Name + " at the start; " + factory.GetProcessDao().GetBusinessProcessStepByDsn(second.ParentSteps[0]).ActivitySubject + " before " + second.ActivitySubject);

            var running = factory.GetBusinessProcessActiveDao();
            var run = running.Save(new BusinessProcessActive { Process = process, StartActivityDsn = activity.DSN, StartDate = DateTime.Now, State = ActiveProcessState.Started });
            var steps = factory.GetBusinessProcessStepActiveDao();
            steps.Save(new BusinessProcessStepActive { BusinesProcessActiveDSN = run.DSN, BusinessProcessStepsDSN = offer.DSN, MustBeDoneUntil = DateTime.Today.AddDays(1),
                Activity = new Activity { ActivityTypeDSN = activityType, ProjectDSN = project, Subject = offer.ActivitySubject } });
            // Single needs exactly one active step on this run.
            var step = steps.GetAllByBusinessProcessActive(run.DSN).Single();
            Console.WriteLine("Active process " + running.GetById(run.DSN).Process.BusinessProcessName + " (" + running.GetAllByBusinessProcessAndState(process.DSN, ActiveProcessState.Started, Guid.NewGuid()).Count
                + " started, " + running.GetAllByBusinessProcessAndNotProcessed(process.DSN, Guid.NewGuid()).Count + " not processed): step " + step.Activity.Subject
                + " as activity " + step.Activity.Identifier.Trim() + ", due " + step.MustBeDoneUntil.ToString("yyyy-MM-dd"));
        }
    }
}
