/*
 * Reads service plans from the unit of work and turns them into display models, split into
 * upcoming and past lists. The two queries use complementary filters, so for one utcNow each plan
 * falls into exactly one list. After mapping, each model gets a relative start label and a comment
 * colour computed from its own Start and StateColor, while past plans get empty time and duration
 * text.
 */
using Common.Interfaces;
using ElvoRo.Database.V2.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Graphics;

namespace ElvoRo.Services;

public class ServiceplanServiceV2(IMapperService mapperService, ILogger<ServiceplanServiceV2> logger) : IServiceplanService
{
    private readonly IMapperService _mapperService = mapperService;
    private readonly ILogger<ServiceplanServiceV2> _logger = logger;

    public async Task<IList<Serviceplan>> GetNextServiceplansAsync(IUnitOfWork unitOfWork, DateTime utcNow)
    {
        // Upcoming means not done and not yet ended; sorted soonest start first.
        var serviceplanEntities = (await unitOfWork.Repository<ServiceplanEntityV2>().GetAllAsync(x => x.DoneDate == null && x.End >= utcNow)).OrderBy(x => x.Start);
        var mappedServiceplans = _mapperService.Map<List<Serviceplan>>(serviceplanEntities);

        foreach (var serviceplan in mappedServiceplans)
        {
            serviceplan.TimeToStart = GetModelTimeToStart(serviceplan.Start);
            serviceplan.ColorStateComment = GetModelStateCommentColor(serviceplan.StateColor);
        }
        return mappedServiceplans;
    }

    public async Task<IList<Serviceplan>> GetServiceplansHistoryAsync(IUnitOfWork unitOfWork, DateTime utcNow)
    {
        // Exact complement of the upcoming filter, sorted newest start first.
        var serviceplanEntities = (await unitOfWork.Repository<ServiceplanEntityV2>().GetAllAsync(x => x.DoneDate != null || x.End < utcNow)).OrderByDescending(x => x.Start);
        var mappedServiceplans = _mapperService.Map<List<Serviceplan>>(serviceplanEntities);

        foreach (var serviceplan in mappedServiceplans)
        {
            serviceplan.TimeToStart = string.Empty;
            serviceplan.Duration = string.Empty;
            serviceplan.ColorStateComment = GetModelStateCommentColor(serviceplan.StateColor);
        }
        return mappedServiceplans;
    }

    /// <summary>
    /// Counts whole days from today's UTC date to start.
    /// </summary>
    public string GetModelTimeToStart(DateTime start)
    {
        try
        {
            var startDate = DateTime.UtcNow.Date;

            // The time of day in start counts and the cast truncates toward zero: a start 1.5 days
            // ahead gives 1, and a start up to a day before today's midnight also gives 0 and
            // reads as today.
            var diffDays = (int)(start - startDate).TotalDays;
            // Weeks and months round up: 10 days gives 2 weeks, 29 days gives 5 weeks and so falls
            // through to 1 month, and 45 days gives 2 months.
            var diffWeeks = (int)Math.Ceiling(diffDays / 7.0);
            var diffMonths = (int)Math.Ceiling(diffDays / 30.0);

            if (diffDays < 0)
            {
                return string.Empty;
            }

            if (diffDays == 0)
            {
                return Resources.Labels.Today;
            }

            if (diffDays == 1)
            {
                return Resources.Labels.Tomorrow;
            }

            if (diffDays < 7)
            {
                return string.Format(Resources.Labels.TimeToServiceInDays, diffDays);
            }

            // Reached only from 7 days on, so this covers exactly 7 days; 8 to 28 days give 2 to 4
            // weeks.
            if (diffWeeks == 1)
            {
                return string.Format(Resources.Labels.TimeToServiceInWeek, 1);
            }

            if (diffWeeks < 5)
            {
                return string.Format(Resources.Labels.TimeToServiceInWeeks, diffWeeks);
            }

            if (diffMonths == 1)
            {
                return string.Format(Resources.Labels.TimeToServiceInMonth, 1);
            }

            return string.Format(Resources.Labels.TimeToServiceInMonths, diffMonths);
        }
        catch (Exception exc)
        {
            // Any failure is logged and yields an empty label instead of propagating.
            _logger.LogError(exc, "Kann Datum nicht parsen.");
        }

        return string.Empty;
    }

    public Color GetModelStateCommentColor(string color)
    {
        try
        {
            // Only values starting with '#' are parsed; null, blank or other values and parse
            // failures all fall back to the fixed colour below.
            if (!string.IsNullOrWhiteSpace(color) && color.StartsWith('#'))
            {
                return Color.FromArgb(color);
            }
        }
        catch (Exception exc)
        {
            _logger.LogError(exc, "Kann Farbe nicht parsen.");
        }
        return Color.FromArgb("#8D8D8D");
    }
}
