-- Stand-in for the SQL Server built-ins that the pages' SQL calls: getdate() and DATEDIFF(dd, start, end).
create or replace function getdate() returns timestamp as $$ select localtimestamp $$ language sql stable;

-- Day boundaries crossed between the two times, as SQL Server counts them; the pages use only dd.
create or replace function datediff(unit text, startdate timestamp, enddate timestamp) returns int as $$
begin
    if lower(unit) not in ('dd', 'd', 'day') then
        raise exception 'datediff: unit % is not supported', unit;
    end if;
    return enddate::date - startdate::date;
end
$$ language plpgsql immutable;
