using System.Text.Json;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Task;
using TelroVo.Legal.Mobile.Services.Api;
using TelroVo.Legal.Mobile.Models.Calendar;
using TelroVo.Core.Mobile.Abstractions.Extensions;

namespace TelroVo.Legal.Mobile.Services
{
    public class TaskService
    {
        /// <summary>
        /// Rimozione task tramite id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<ApiResponse> DeleteTaskAsync(long id)
        {
            // Exceptions from the API call are not caught in this class and reach the caller.
            var response = await ApiClient.GetInstance().DeleteTaskAsync(id);
            return response;
        }

        /// <summary>
        /// Recupero dei valori iniziali dei camp del task
        /// </summary>
        /// <param name="category"></param>
        /// <param name="id"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<InitializeTaskDto> GetInitializeTaskAsync(long category, long? id = null, CancellationToken cancellationToken = default)
        {
            var response = await ApiClient.GetInstance().GetInitializeTaskAsync(category, id, cancellationToken);
            // Fills AvailableActiviyTypes before the result is returned; a null response throws on
            // the next line.
            response = GetInitializeAppointmentWithTypeListAsync(response);
            return response.Result;
        }

        /// <summary>
        /// Aggiunge ad ogni calendarita activityType al suo interno tutti i figli nella proprietà AvailableActiviyTypes
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private ApiResponse<InitializeTaskDto> GetInitializeAppointmentWithTypeListAsync(ApiResponse<InitializeTaskDto> response)
        {
            // AvailableActiviyTypes is set only when there is at least one activity type;
            // otherwise it keeps whatever the server sent.
            if (response is not null && response.Result is not null && response.Result.ActiviyTypes is not null && response.Result.ActiviyTypes.Any())
            {
                response.Result.AvailableActiviyTypes = new List<CalendarActivityTypeSelectorDto>();
                response.Result.AvailableActiviyTypes.AddRange(GetCalendarActivityTypeFromChildren(response.Result.ActiviyTypes));
            }
            return response;
        }

        /// <summary>
        /// Recupero ricorsiva dei task type dai figli dell'albero
        /// </summary>
        /// <param name="activiyTypes"></param>
        /// <returns></returns>
        private List<CalendarActivityTypeSelectorDto> GetCalendarActivityTypeFromChildren(IEnumerable<CalendarActivityTypeFoldersDto> activiyTypes)
        {
            // Flattens the tree depth first: a folder with children contributes only its
            // descendants' leaf types, never its own Type. For A(children B, C) and D with no
            // children, the result is [B.Type, C.Type, D.Type].
            List<CalendarActivityTypeSelectorDto> retVal = new List<CalendarActivityTypeSelectorDto>();
            if (activiyTypes is not null && activiyTypes.Any())
            {
                foreach (CalendarActivityTypeFoldersDto sel in activiyTypes)
                {
                    if (sel.Children is not null && sel.Children.Any())
                    {
                        retVal.AddRange(GetCalendarActivityTypeFromChildren(sel.Children));
                    }
                    else if (sel.Type is not null)
                    {
                        retVal.Add(sel.Type);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Recupero del task form
        /// </summary>
        /// <param name="id"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<TaskFormDto> GetTaskFormAsync(long id, CancellationToken cancellationToken = default)
        {

            var response = await ApiClient.GetInstance().GetTaskFormAsync(id, cancellationToken);
            // A null response throws NullReferenceException here, as in the other getters of this
            // class.
            return response.Result;
        }

        /// <summary>
        /// Salvataggio della form
        /// </summary>
        /// <param name="taskForm"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<ApiResponse> TaskFormCreateAsync(TaskFormDto taskForm, CancellationToken cancellationToken = default)
        {
            // Create and update go through separate endpoints; choosing the right one for a new or
            // existing form is left to the caller.
            return await ApiClient.GetInstance().TaskFormCreateAsync(taskForm, cancellationToken);
        }

        /// <summary>
        /// Salvataggio dell form
        /// </summary>
        /// <param name="taskForm"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<ApiResponse> TaskFormUpdateAsync(TaskFormDto taskForm, CancellationToken cancellationToken = default)
        {
            return await ApiClient.GetInstance().TaskFormUpdateAsync(taskForm, cancellationToken);
        }

        /// <summary>
        /// Recupero dei dati per un collegamento default
        /// </summary>
        /// <param name="taskid"></param>
        /// <param name="ownerId"></param>
        /// <param name="isGroup"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<IEnumerable<CalendarLinkedTaskDto>> GetDefaultLinkedTaskAsync(long taskid, long ownerId, bool isGroup, CancellationToken cancellationToken = default)
        {
            var response = await ApiClient.GetInstance()
                                        .GetDefaultLinkedTaskAsync(taskid, ownerId, isGroup, cancellationToken);
            return response.Result;
        }

        /// <summary>
        /// Richiesta dell'owner default
        /// </summary>
        /// <param name="caseId"></param>
        /// <returns></returns>
        public async Task<Identity> GetTaskDefaultOwnerAsync(long caseId)
        {
            var response = await ApiClient.GetInstance().GetTaskDefaultOwnerAsync(caseId);
            return response.Result;
        }

    }
}
